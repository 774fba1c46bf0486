/*
 * Gives derived view models one PropertyChanged event and helpers that raise it for the calling
 * member or for several names in turn.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolveLix.ViewModels
{
    /// <summary>
    /// Base of view models that raise property change notifications.
    /// </summary>
    public abstract class NotifyObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is passed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertiesChanged(params string[] propertyNames)
        {
            foreach (var propertyName in propertyNames)
            {
                OnPropertyChanged(propertyName);
            }
        }
    }
}
