/*
 * Registers display texts and messages in a ResourcesContainer for the model objects. Each public
 * overload handles one kind of object: entities, queries, external sources, action services,
 * screens, screen groups or wizards. Each entry is keyed by the model object, a class name from
 * the constants below, a dotted resource name built by ResourceHelper and, where given, a postfix.
 * Screens and wizards are walked recursively. Property validation messages come from GetRules and
 * GetMessage.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.Export.Data.Resources;

/// <summary>
/// Fills a project's resources with the display texts and messages its templates look up: entities
/// and fields, screens, wizards and action messages, keyed by the model object and postfix.
/// </summary>
public static class ResourcesContainerExtensions
{
    /// <summary>
    /// The class names group the entries by source kind, so a field name can appear in more than
    /// one group without clashing.
    /// </summary>
    private const string ObjectResources = "ObjectResources";
    private const string QueryResources = "QueryResources";
    private const string ExternalSourceResources = "ExternalSourceResources";
    private const string ActionServiceResources = "ActionServiceResources";
    private const string ScreenResources = "ScreenResources";
    private const string WizardResources = "WizardResources";

    /// <summary>
    /// The entity's type name, its fields' names and the validation messages of its plain
    /// properties (keyed by field and "RequiredMsg"/"RegexValidationMsg"/"UniqueMsg").
    /// </summary>
    public static void AddResources(this ResourcesContainer resources, DataObject entity, CommonResources commonResources)
    {
        // The type name and every field's display name come first; only plain properties then add
        // validation messages.
        AddEntity(resources, entity, ObjectResources);
        foreach (var property in entity.GetPlainProperties())
        {
            // Only enabled rules come back, in the order required, regex, unique.
            foreach (var (rule, postfix, format) in GetRules(property, commonResources))
            {
                // The message entries share the field's resource name and are told apart by the
                // postfix, and they are keyed by the property rather than by the rule.
                resources.AddResource(property, ObjectResources, ResourceHelper.GetResourceName(entity.Name, property.Name), GetMessage(rule, format, property), postfix);
            }
        }
    }

    /// <summary>
    /// Queries and external sources get only their type name and field names, with no validation
    /// messages.
    /// </summary>
    public static void AddResources(this ResourcesContainer resources, DataQuery query) => AddEntity(resources, query, QueryResources);

    public static void AddResources(this ResourcesContainer resources, ExternalSourceDataObject entity) => AddEntity(resources, entity, ExternalSourceResources);

    /// <summary>
    /// Confirmation and wait messages of the service's actions, keyed by the implementation.
    /// </summary>
    public static void AddResources<T>(this ResourcesContainer resources, ActionImplementationService<T> service)
        where T : ActionImplementation
    {
        foreach (var implementation in service.Implementations)
        {
            var name = ResourceHelper.GetResourceName(service.CodeName, implementation.Name);
            // A null message becomes an empty string, so a confirmation entry exists for every
            // implementation.
            resources.AddResource(implementation, ActionServiceResources, name, implementation.ConfirmMessage ?? string.Empty, ResourcesPostfixes.CustomAction.ConfirmationMessage);
            // Only server implementations have a wait message.
            if (implementation is ServerActionImplementation server)
            {
                resources.AddResource(implementation, ActionServiceResources, name, server.WaitMessage ?? string.Empty, ResourcesPostfixes.CustomAction.WaitMessage);
            }
        }
    }

    /// <summary>
    /// The screen's title and the titles of the fields of its blocks.
    /// </summary>
    public static void AddResources(this ResourcesContainer resources, Screen screen, CommonResources commonResources)
    {
        resources.AddResource(screen, ScreenResources, screen.CodeName, screen.DisplayName);
        // The screen is passed as both the root and the first item, so the walk starts at the
        // screen itself.
        AddScreenItems(resources, screen, screen);
    }

    public static void AddResources(this ResourcesContainer resources, ScreenGroup group)
    {
        // The "Group" part keeps a group's entry apart from a screen with the same name.
        resources.AddResource(group, ScreenResources, ResourceHelper.GetResourceName(group.Name, "Group"), group.DisplayName);
    }

    /// <summary>
    /// Titles, banners and descriptions of the wizard's pages and groups, and the captions of the
    /// step pages' controls.
    /// </summary>
    public static void AddResources(this ResourcesContainer resources, Wizard wizard)
    {
        AddWizardItems(resources, wizard, wizard);
    }

    /// <summary>
    /// The validation messages of one property, keyed by its rule objects (the wizard validators'
    /// resource keys).
    /// </summary>
    public static void AddValidatorsResources(this ResourcesContainer resources, DataObject entity, EntityField property, CommonResources commonResources)
    {
        foreach (var (rule, postfix, format) in GetRules(property, commonResources))
        {
            resources.AddResource(rule, ObjectResources, ResourceHelper.GetResourceName(entity.Name, property.Name, postfix), GetMessage(rule, format, property));
        }
    }

    private static void AddEntity(ResourcesContainer resources, IEntity entity, string className)
    {
        resources.AddResource(entity, className, ResourceHelper.GetResourceName(entity.Name, "TypeDisplayName"), entity.DisplayName);
        foreach (var field in entity.Fields)
        {
            resources.AddResource(field, className, ResourceHelper.GetResourceName(entity.Name, field.Name), field.DisplayName);
        }
    }

    private static void AddScreenItems(ResourcesContainer resources, Screen screen, ScreenItem item)
    {
        // Only block regions whose block has fields add entries; any other item only passes the
        // walk on to its children.
        if (item is BlockRegion { ScreenBlock: IScreenBlockWithFields block })
        {
            foreach (var field in block.Properties)
            {
                // The name joins the screen, the region and the field, so the same field in two
                // regions gets two entries.
                resources.AddResource(field, ScreenResources, ResourceHelper.GetResourceName(screen.CodeName, item.CodeName, field.Name), field.DisplayName);
            }
        }

        // Children that are not ScreenItem are skipped, along with everything below them.
        foreach (var child in item.Children.OfType<ScreenItem>())
        {
            AddScreenItems(resources, screen, child);
        }
    }

    private static void AddWizardItems(ResourcesContainer resources, Wizard wizard, WizardItemOwner owner)
    {
        foreach (var page in owner.Pages)
        {
            // Page names are built from the wizard name, not from the enclosing group, so nesting
            // does not change a page's name.
            var name = ResourceHelper.GetResourceName(wizard.Name, page.Name);
            resources.AddResource(page, WizardResources, name, page.DisplayName);
            // The banner title and description share the page's name and are told apart by their
            // postfixes.
            resources.AddResource(page, WizardResources, name, page.BannerTitle, ResourcesPostfixes.WizardPage.BannerTitle);
            resources.AddResource(page, WizardResources, name, page.BannerDescription, ResourcesPostfixes.WizardPage.BannerDescription);
            if (page is StepWizardPage step)
            {
                foreach (var control in step.Controls)
                {
                    // Control names nest under the page name, for example wizard, page and control
                    // joined in that order.
                    resources.AddResource(control, WizardResources, ResourceHelper.GetResourceName(name, control.Name), control.DisplayName);
                }
            }
        }

        foreach (var group in owner.Groups)
        {
            var name = ResourceHelper.GetResourceName(wizard.Name, group.Name);
            resources.AddResource(group, WizardResources, name, group.DisplayName);
            resources.AddResource(group, WizardResources, name, group.Description, ResourcesPostfixes.WizardPageGroup.Description);
            // Recursion covers groups inside groups; each group's own pages and groups are added
            // under the same wizard name.
            AddWizardItems(resources, wizard, group);
        }
    }

    /// <summary>
    /// Each entry pairs a rule with its resource postfix and the common default format for it;
    /// rules whose effective state is disabled are dropped.
    /// </summary>
    private static (PropertyValidationRule Rule, string Postfix, string DefaultFormat)[] GetRules(EntityField property, CommonResources commonResources) =>
        new (PropertyValidationRule Rule, string Postfix, string DefaultFormat)[]
            {
                (property.RequiredValidationRule, ResourcesPostfixes.ObjectProperty.RequiredMessage, commonResources.DefaultRequiredValidationMessage),
                (property.RegexValidationRule, ResourcesPostfixes.ObjectProperty.RegexValidationMessage, commonResources.DefaultRegExValidationMessage),
                (property.UniqueValidationRule, ResourcesPostfixes.ObjectProperty.UniqueMessage, commonResources.DefaultUniqueValidationMessage)
            }
            .Where(r => r.Rule.GetEffectiveEnabled())
            .ToArray();

    /// <summary>
    /// The rule's own message, else the common default with the field's display name.
    /// </summary>
    private static string GetMessage(PropertyValidationRule rule, string defaultFormat, EntityField property) =>
        !string.IsNullOrEmpty(rule.Message) ? rule.Message : string.Format(defaultFormat ?? "{0}", property.DisplayName);
}
