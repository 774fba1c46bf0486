namespace SolveLix.Windows.Controls
{
    /// <summary>
    /// What a drop-down row calls on its combo when the user ticks or unticks it.
    /// </summary>
    public interface ICheckedListComboBox
    {
        void CheckData(object data, bool isChecked);

        void CheckAllData(bool value);
    }
}
