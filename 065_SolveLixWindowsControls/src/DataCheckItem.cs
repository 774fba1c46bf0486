namespace SolveLix.Windows.Controls
{
    /// <summary>
    /// A drop-down row for one data entry; ticking it adds the entry to the combo's selection.
    /// </summary>
    public sealed class DataCheckItem : CheckItem
    {
        public DataCheckItem(ICheckedListComboBox comboBox, object data, bool isChecked = false) : base(comboBox, isChecked)
        {
            Data = data;
        }

        public object Data { get; }

        protected override void SetCheck(bool value)
        {
            ComboBox.CheckData(Data, value);
        }
    }
}
