/*
 * Builds small modules in memory and runs DomainSynchronizationService.SynchronizeUi over them
 * through the view-model services that AddViewModelParts registers. It then checks what was
 * generated: the controls of a dictionary entity's wizard, and the layout of an entity's screen.
 * Each test builds its own provider and module, so the tests share nothing, and NoReload is passed
 * in as the solution service.
 */
using Microsoft.Extensions.DependencyInjection;
using CodeCruiser.Tests.ViewModels;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.Database.PostgreSQL.Objects;

namespace CodeCruiser.Tests.Services;

public class DomainSynchronizationTests
{
    /// <summary>
    /// Reports no solution and does nothing on Reload, so SynchronizeUi gets a solution service
    /// with no project behind it.
    /// </summary>
    private sealed class NoReload : ISolutionService
    {
        public ISolution Value => null;
        public bool HasSolution => false;
        public void Reload() { }
    }

    [Fact]
    public void WizardShowsAFieldWhoseNameOnlyContainsTheLettersId()
    {
        var module = new Module();
        foreach (var entityName in new[] { "Box", "Window" })
        {
            var entity = new DataObject(new PostgreSQLDataObjectSettings()) { Name = entityName, DomainType = DomainEntityType.Dictionary };
            // Box gets Id and Width, Window gets Id and Name, and every field is mapped as
            // integer.
            foreach (var (name, sqlType) in new[] { ("Id", "integer"), (entityName == "Box" ? "Width" : "Name", "integer") })
            {
                // The cast relies on the entity being made with PostgreSQL settings; another
                // platform's settings would make it throw InvalidCastException.
                var field = (PlainDataObjectProperty)entity.CreatePlainProperty(name);
                ((PostgreSQLFieldSettings)field.DatabaseMapping).SqlType = sqlType;
                entity.Properties.Add(field);
            }
            module.DataObjects.Add(entity);
        }

        new ServiceCollection().AddViewModelParts().BuildServiceProvider()
            .GetRequiredService<DomainSynchronizationService>().SynchronizeUi(module, new NoReload());

        // A plain control, not a combo box over "Window" (the key "W" that the "id" in "Width" left).
        var width = Assert.Single(module.Wizards.Single(w => w.Name == "BoxWizard").Items.OfType<StepWizardPage>()
            .SelectMany(page => page.Controls), control => control.Member?.Name == "Width");
        // The Single above already fails unless exactly one control on BoxWizard's step pages is
        // bound to Width; this line checks only that control's kind.
        Assert.IsNotType<ComboBoxProperties>(width.Properties);
    }

    [Fact]
    public void EntityScreenGetsItsGridBesideItsDetails()
    {
        var module = new Module();
        // An Entity rather than a Dictionary, placed in a Sales group, with a single Title field
        // marked as Text.
        var order = new DataObject(new PostgreSQLDataObjectSettings()) { Name = "Order", DomainType = DomainEntityType.Entity, DomainGroup = new DomainEntityGroup { Name = "Sales" } };
        var title = (PlainDataObjectProperty)order.CreatePlainProperty("Title");
        ((PostgreSQLFieldSettings)title.DatabaseMapping).SqlType = "character varying";
        title.DomainType = DomainFieldType.Text;
        order.Properties.Add(title);
        module.DataObjects.Add(order);

        new ServiceCollection().AddViewModelParts().BuildServiceProvider()
            .GetRequiredService<DomainSynchronizationService>().SynchronizeUi(module, new NoReload());

        // Each Single fails on zero or several items: one screen group, one screen, one root
        // child. That child must be a SplitContainer whose first panel holds the grid block and
        // whose second holds a tab layout.
        var split = Assert.IsType<SplitContainer>(Assert.Single(Assert.Single(module.ScreenGroups).Screens).Content.Children.Single());
        Assert.IsType<GridScreenBlock>(Assert.IsType<BlockRegion>(split.Panel1.Content.Children.Single()).ScreenBlock);
        Assert.IsType<TabLayout>(split.Panel2.Content.Children.Single());
    }
}
