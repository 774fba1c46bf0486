/*
 * Property-grid model for a report action, which reuses the custom-action service and
 * implementation pickers with server-side services and offers only implementations whose result
 * type is a report type.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions
{
    public sealed class ReportActionProperties: CustomActionProperties<ReportAction,ReportActionViewModel, ServerActionImplementation, ServerActionImplementationService>
    {
        public override IEnumerable<IActionImplementationServiceViewModel> Services
        {
            get { return this.Module.GetServerActionServices(); }
        }

        public override IEnumerable<SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.IActionImplementationViewModel> Implementations
        {
            get
            {
                // Because the base Implementation setter looks up keys through this virtual list,
                // an implementation that is not a report type cannot be selected either.
                return base.Implementations.Where(i => i.ResultDataType.IsReportType());
            }
        }
    }
}
