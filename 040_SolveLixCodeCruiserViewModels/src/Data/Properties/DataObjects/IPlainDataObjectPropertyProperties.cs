/*
 * Adds the property's DataTypeHandle to the typed-member properties contract, and raises change
 * notifications through INotifyPropertyChanged.
 */
using System.ComponentModel;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects
{
    public interface IPlainDataObjectPropertyProperties : ITypedMemberModelProperties, INotifyPropertyChanged
    {
        DataTypeHandle Type { get; }
    }
}
