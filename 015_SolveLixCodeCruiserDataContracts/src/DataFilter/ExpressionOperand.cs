/*
 * Holds one rendered operand: the raw value or member name it came from, its expression text, and
 * the link that resolved it, which is null for constants and unknown members.
 */
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.DataFilter
{
    public sealed class ExpressionOperand
    {
        public ExpressionOperand(Object rawValue, String result, Expressions.ExpressionLink link = null)
        {   
            this.Link= link;
            this.RawValue = rawValue;
            this.Result = result;
        }

        public Expressions.ExpressionLink Link { get; private set; }
        
        public bool IsLink
        {
            get { return this.Link != null ; }
        }

        public Object RawValue { get; private set; }
        public String Result { get; private set; }
        
        public override String ToString()
        {
            return this.Result;
        }
    }
}
