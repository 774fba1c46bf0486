/*
 * Models one checkable row of a checked-list combo box and reports IsChecked changes through
 * PropertyChanged. Assigning IsChecked stores the flag, runs the subclass's SetCheck reaction,
 * then notifies. ForceChangeChecked stores the flag and notifies without calling SetCheck, so the
 * combo box can mirror its selection without acting on it again. AllCheckItem turns a toggle into
 * CheckAllData on its combo box.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolveLix.Windows.Controls
{
    public abstract class CheckItem : INotifyPropertyChanged
    {
        private readonly ICheckedListComboBox _comboBox;
        private bool _isChecked;

        /// <summary>
        /// Runs from the IsChecked setter after the field already holds the new value and before
        /// the notification.
        /// </summary>
        protected abstract void SetCheck(bool value);

        protected CheckItem(ICheckedListComboBox comboBox, bool isChecked = false)
        {
            _comboBox = comboBox;
            _isChecked = isChecked;
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;

                SetCheck(value);

                OnPropertyChanged();
            }
        }

        protected ICheckedListComboBox ComboBox
        {
            get { return _comboBox; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Skips SetCheck, so selection-sync code can set row flags without triggering another
        /// selection change.
        /// </summary>
        public void ForceChangeChecked(bool isChecked)
        {
            _isChecked = isChecked;

            OnPropertyChanged(nameof(IsChecked));
        }
    }

    public sealed class AllCheckItem : CheckItem
    {
        public AllCheckItem(ICheckedListComboBox comboBox, bool isChecked = false) : base(comboBox, isChecked)
        {
        }
        
        protected override void SetCheck(bool value)
        {
            ComboBox.CheckAllData(value);
        }
    }
}
