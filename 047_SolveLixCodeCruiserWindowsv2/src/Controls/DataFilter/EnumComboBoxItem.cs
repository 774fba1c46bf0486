/*
 * Wraps one enum value for a filter combo box, exposing its constant value as the filter value and
 * its name as the shown result, both read live from the wrapped value.
 */
using JetBrains.Annotations;

using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter
{
    internal sealed class EnumComboBoxItem
    {
        public EnumComboBoxItem(IEnumTypeValue value)
        {
            Value = value;
        }

        [UsedImplicitly]
        public IEnumTypeValue Value { get; set; }

        [UsedImplicitly]
        public string FilterValue => Value.ConstantValue;

        [UsedImplicitly]
        public string Result => Value.Name;
    }
}
