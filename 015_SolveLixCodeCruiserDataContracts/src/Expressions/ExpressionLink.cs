namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    /// <summary>
    /// A token of a filter (FilterValue, e.g. "$fields[3]") and the text it stands for in generated
    /// code (Result).
    /// </summary>
    public abstract class ExpressionLink
    {
        private string _result;

        protected ExpressionLink(string filterValue, string result)
        {
            FilterValue = filterValue;
            _result = result;
        }

        public string FilterValue { get; }

        public virtual string Result => _result;

        public abstract ExpressionLinkType Type { get; }

        /// <summary>
        /// True once OverrideResult has replaced the result text.
        /// </summary>
        protected bool ResultOverridden { get; private set; }

        public void OverrideResult(string result)
        {
            _result = result;
            ResultOverridden = true;
        }

        public override string ToString() => FilterValue;
    }
}
