using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties
{
    /// <summary>
    /// Panel of the module (the tree's project node).
    /// </summary>
    public sealed class ModuleProperties : BaseProperties<Module, ModuleViewModel>
    {
        /// <summary>
        /// The module is the panel's own view model (no parent module above it).
        /// </summary>
        protected override ModuleViewModel Module => ViewModel;
    }
}
