/*
 * Creates one PropertyControl for a given wizard from the data type manager, control set and
 * control properties service, plus a callback resolving data sources by string key; the wizard and
 * page factories take the same four dependencies.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IWizardControlFactory
    {
        PropertyControl Create(Wizard wizard, IDataTypeManager dataTypesManager, IControlSet controlSet, IControlPropertiesService controlPropertiesService, Func<string, IDataSource> dataSourceProvider);
    }
}
