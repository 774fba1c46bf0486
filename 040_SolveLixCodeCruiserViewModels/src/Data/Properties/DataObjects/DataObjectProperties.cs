using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects
{
    /// <summary>
    /// Panel of a data object.
    /// </summary>
    public sealed class DataObjectProperties : EntityProperties<DataObject, DataObjectProperty, PlainDataObjectProperty, DataObjectViewModel>
    {
    }
}
