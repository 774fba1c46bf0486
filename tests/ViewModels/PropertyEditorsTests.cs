using System.ComponentModel.DataAnnotations;
using CodeCruiser.Tests.Desktop;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.ViewModels;
using SolveLix.ViewModels.TreeView;

namespace CodeCruiser.Tests.ViewModels;

/// <summary>
/// Values typed into the Properties pane's editors of a query's computed field and a wizard's file
/// uploader, through the view models as the program registers them.
/// </summary>
public sealed class PropertyEditorsTests
{
    private static IServiceProvider Services()
    {
        var services = new ServiceCollection().AddViewModelParts();
        services.AddSingleton<ISettingsService, DesktopStandIns.NoSettings>();
        return services.BuildServiceProvider();
    }

    private static T Create<T>(IServiceProvider services, SolveLix.Data.Contracts.ITreeItemModel model, BaseTreeViewModel parent)
        where T : BaseTreeViewModel
    {
        var viewModel = services.GetRequiredService<ITreeViewModelFactory<T>>().Create(model);
        if (parent != null)
        {
            viewModel.Parent = parent;
        }
        return viewModel;
    }

    private static DataObject Customer()
    {
        var customer = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Customer" };
        foreach (var (name, sqlType) in new[] { ("FileName", "character varying"), ("FileSize", "bigint") })
        {
            var field = (PlainDataObjectProperty)customer.CreatePlainProperty(name);
            ((PostgreSQLFieldSettings)field.DatabaseMapping).SqlType = sqlType;
            customer.Properties.Add(field);
        }
        return customer;
    }

    [Fact]
    public void RejectedComputedExpression_IsNotStoredOnTheQueryField()
    {
        var services = Services();
        var module = Create<ModuleViewModel>(services, new SolveLix.CodeCruiser.Data.Module(), null);
        var query = new DataQuery { Name = "Customers", PrimaryEntity = Customer() };
        var computed = new ComputedDataQueryProperty { Name = "Label" };
        query.Properties.Add(computed);
        var queryViewModel = Create<DataQueryViewModel>(services, query, module);
        var field = Create<ComputedDataQueryPropertyViewModel>(services, computed, queryViewModel);
        var properties = (ComputedDataQueryPropertyProperties)field.Properties;

        Assert.Throws<ValidationException>(() => properties.Expression = "{Missing}");

        Assert.Null(computed.Expression);
    }

    [Fact]
    public void FileUploaderEditor_OffersNumericFieldsForTheTotalSize()
    {
        var services = Services();
        var customer = Customer();
        var module = Create<ModuleViewModel>(services, new SolveLix.CodeCruiser.Data.Module(), null);
        var wizard = Create<WizardViewModel>(services, new Wizard(customer), module);
        var control = Create<PropertyControlViewModel>(services, new PropertyControl(), null);
        // A file uploader placed on the page; its settings are made when the editor is asked for.
        control.Model.SetGUIControl(ControlTemplatesHelper.Controls.Single(t => t.IsFileUploader).ControlTemplateId, null);

        var editor = Assert.IsType<FileUploaderPropertiesViewModel>(
            services.GetRequiredService<IControlPropertiesViewModelService>().GetViewModel(wizard, control));

        Assert.Equal(new[] { "FileSize" }, editor.TotalSizeFileFields.Select(f => f.Name));
    }
}
