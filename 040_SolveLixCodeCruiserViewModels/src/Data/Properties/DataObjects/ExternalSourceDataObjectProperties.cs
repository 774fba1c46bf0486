using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects
{
    /// <summary>
    /// Panel of a data object of an external source.
    /// </summary>
    public sealed class ExternalSourceDataObjectProperties : EntityProperties<ExternalSourceDataObject, DataObjectProperty, PlainExternalSourceDataObjectProperty, ExternalSourceDataObjectViewModel>
    {
    }
}
