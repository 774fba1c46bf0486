/*
 * Creates a Wizard from the data type manager, control set, control properties service and a data
 * source lookup callback; unlike the page and control factories, it takes no existing Wizard.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IWizardFactory
    {
        Wizard Create(IDataTypeManager dataTypesManager, IControlSet controlSet, IControlPropertiesService controlPropertiesService, Func<string, IDataSource> dataSourceProvider);
    }
}
