using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Relations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects.Relations
{
    /// <summary>
    /// Panel of a relation of a data object (name only; the relation dialog edits the rest).
    /// </summary>
    public sealed class RelationProperties : BaseProperties<Relation, RelationViewModel>
    {
        /// <summary>
        /// Tells the bindings that the relation dialog changed the model: every property is reread.
        /// </summary>
        public void RaiseDataChanged() => OnPropertyChanged(string.Empty);
    }
}
