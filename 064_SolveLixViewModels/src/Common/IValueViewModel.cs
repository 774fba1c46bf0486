using System.ComponentModel;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.ViewModels.Common
{
    /// <summary>
    /// Value is an untyped object, so its shape is given only by ValueType and TypeContext.
    /// </summary>
    public interface IValueViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets <see cref="IDataTypeManager"/> associated with the current context.
        /// </summary>
        IDataTypeManager TypesManager { get; }

        /// <summary>
        /// Gets the types context for the properties of the value.
        /// </summary>
        IValueViewModelDataTypeContext TypeContext { get; }
        
        /// <summary>
        /// Gets the value type definition.
        /// </summary>
        DataTypeHandle ValueType { get; }
        
        /// <summary>
        /// Gets or sets the value of the view model.
        /// </summary>
        object Value { get; set; }
    }
}
