using System;
using System.Collections.Generic;
 
namespace SolveLix.ViewModels.TreeView.ViewModelManager
{
    /// <summary>
    /// Tracks the property values of one object. Changed is declared nullable. With the default
    /// false, default values are not returned through TrackerPropertyValue.Value.
    /// </summary>
    public interface IPropertyChangeTracker
    {
        /// <summary>
        /// The event raised after a value of any property has been changed.
        /// </summary>
        event EventHandler<TrackerPropertyChangedEventArgs>? Changed;

        /// <summary>
        /// Iterates a collection of the properties and values within the tracker.
        /// </summary>
        /// <param name="defaultValues">The value indicating that the default values should be also returned... 
        ///...via <see cref="TrackerPropertyValue.Value"/> property.</param>
        /// <returns>Returns the list of the properties and values.</returns>
        IEnumerable<TrackerPropertyValue> GetAllProperties(bool defaultValues = false);
    }
}
