/*
 * Creates a StepWizardPage for the wizard passed in, from the same dependencies the wizard factory
 * uses plus a callback resolving data sources by string key.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IWizardPageFactory
    {
        StepWizardPage Create(Wizard wizard, IDataTypeManager dataTypesManager, IControlSet controlSet, IControlPropertiesService controlPropertiesService, Func<string, IDataSource> dataSourceProvider);
    }
}
