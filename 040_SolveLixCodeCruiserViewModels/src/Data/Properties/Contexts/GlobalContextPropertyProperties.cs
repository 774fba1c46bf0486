/*
 * Gives a global context property the shared typed panel and limits the data types offered in its
 * type combo box to the list kept for global context properties.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Contexts
{
    /// <summary>
    /// Panel of a global context property.
    /// </summary>
    public sealed class GlobalContextPropertyProperties : TypedBaseProperties<GlobalContextProperty, GlobalContextPropertyViewModel>
    {
        public override IEnumerable<DataTypeDescriptor> Types => TypesCollectionManager.GlobalContextPropertyDataTypes;
    }
}
