using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    /// <summary>
    /// Settings of a numeric editor.
    /// </summary>
    [Serializable]
    public class NumericEditorProperties : ControlProperties
    {
        private string? FFormat;
        private string? FStringFormat;
        private double FStep;
        private bool FAllowNegativeNumbers;

        public NumericEditorProperties()
        {
            // A new editor steps by 1; deserializing JSON without a step keeps that value, whereas
            // the field alone would default to 0.
            Step = 1;
        }

        /// <summary>
        ///     Gets or sets Numeric Format
        /// </summary>
        public string? Format
        {
            get => FFormat;
            set => FFormat = value;
        }

        /// <summary>
        ///     Gets or sets Numeric String Format
        /// </summary>
        public string? StringFormat
        {
            get => FStringFormat;
            set => FStringFormat = value;
        }

        /// <summary>
        ///     Gets or sets Step
        /// </summary>
        public double Step
        {
            get => FStep;
            set => FStep = value;
        }

        /// <summary>
        ///     Gets or sets Numeric can be negative
        /// </summary>
        public bool AllowNegativeNumbers
        {
            get => FAllowNegativeNumbers;
            set => FAllowNegativeNumbers = value;
        }

        /// <summary>
        /// Copies all four settings, including the default step.
        /// </summary>
        public override ControlProperties Clone()
        {
            return new NumericEditorProperties {
                Format = Format,
                StringFormat = StringFormat,
                Step = Step,
                AllowNegativeNumbers = AllowNegativeNumbers
            };
        }
    }
}
