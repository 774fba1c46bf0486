/*
 * Builds the GUI settings export for the actions of a screen and of its nested items. For each
 * owner, every action item is resolved through the context and converted into an export, and
 * groups are handled recursively. Items that resolve to nothing, and groups that end up empty, are
 * dropped. If nothing remains, no method is produced. Change-status actions additionally set the
 * status field's special data type on the model and get a controller name, field and colored
 * options taken from the status enum. CreateGetMethods walks a screen's children recursively and
 * puts the screen's own method first.
 */
using System;
using System.Linq;
using System.Text.Json;
using BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks.FieldViewers;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.GuiSettings;

namespace SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings
{
    static class GuiWorkActionExportFactory
    {
        public static GetActionsGuiSettingsMethodExport Create(IActionOwner owner, IGuiWorkActionExportContext context)
        {
            var actions =
                owner.Actions.Select(action => Create(owner, action, context))
                    .Where(action => action != null)
                    .ToArray();

            // Returns null instead of a method with an empty list, and callers receive that null.
            if (actions.Length == 0) return null;

            // If ToPascalCase turns the owner name into "OrderList", the method is named
            // "GetOrderListActions".
            string methodName = "Get" + owner.Name.ToPascalCase() + "Actions";
            return new GetActionsGuiSettingsMethodExport(owner.GetOrigin(), methodName, actions);
        }

        private static GuiWorkActionItemExport Create(IActionOwner owner, IActionItem actionItem, IGuiWorkActionExportContext context)
        {
            // The context may substitute the item or suppress it; null means skip it.
            actionItem = context.ResolveActionItem(owner, actionItem);
            if (actionItem == null) return null;

            // A bound owner replaces the current owner for this item and for every child of a
            // group.
            owner = actionItem.BindedOwner ?? owner;

            GuiWorkActionItemExport actionExport;
            if (actionItem.Type == WorkActionItemType.Group)
            {
                var group = (ActionGroup) actionItem;
                // Groups with no items are dropped before any children are processed.
                if (group.Items.Count == 0) return null;

                var items =
                    group.Items
                        .Select(item => Create(owner.GetWrapper(null, group.Name, null), item, context))
                        .Where(item => item != null)
                        .ToArray();

                // A group whose children all resolved to null is dropped too, so emptiness
                // propagates upward through nested groups.
                if (items.Length == 0) return null;

                string image = context.GetActionImage(actionItem);
                string className = context.GetActionClassName(actionItem);
                var resourceLink = context.AddResource(owner, actionItem);
                actionExport = new GuiWorkActionGroupExport(items, image, className, actionItem.Position, actionItem.ToolbarAlligement, resourceLink);
            }
            else
            {
                // Any non-group item is cast to ActionBase, and the cast throws if the item is not
                // one.
                var action = (ActionBase) actionItem;
                string methodName = context.GetActionMethodName(owner, action);
                // Only wizard actions carry a wizard name; for any other action it is null.
                string wizardName = (action as WizardAction)?.Wizard?.Name;
                string image = context.GetActionImage(actionItem);
                var resourceLink = context.AddResource(owner, actionItem);
                var permissions = context.GetActionPermissions(owner, actionItem);
                string className = context.GetActionClassName(actionItem);

                actionExport = new GuiWorkActionExport(methodName, wizardName, (int) action.ActionType, permissions, image, className, actionItem.Position, actionItem.ToolbarAlligement, resourceLink)
                {
                    Shortcut = action.Shortcut,
                };

                if (action is ChangeStatusAction changeStatus)
                {
                    // This cast holds because the else branch has just constructed a
                    // GuiWorkActionExport.
                    var typedExport = (GuiWorkActionExport) actionExport;
                    var typesManager = context.ExportContext.Module.GetTypesManager();
                    // This changes the model itself, not just the export, and it happens during
                    // export. ResolveStatusEnum is called here and again below.
                    ApplyStatusEnumToField(changeStatus, typesManager);

                    string entityCodeName = changeStatus.Entity?.CodeName;
                    if (!string.IsNullOrWhiteSpace(entityCodeName))
                    {
                        // The "Api" suffix is added unless it is already present, compared
                        // case-insensitively: "Order" becomes "OrderApi", while "OrderAPI" stays
                        // unchanged.
                        typedExport.EntityController = entityCodeName.EndsWith("Api", StringComparison.OrdinalIgnoreCase)
                            ? entityCodeName
                            : entityCodeName + "Api";
                    }

                    typedExport.StatusField = changeStatus.StatusFieldName;
                    // StatusOptions becomes null when no enum resolves or the enum has no values.
                    typedExport.StatusOptions = BuildStatusOptions(changeStatus.ResolveStatusEnum(typesManager));
                }
            }

            return actionExport;
        }

        /// <summary>
        /// Only PlainDataObjectProperty status fields get the enum's Guid; other field kinds and
        /// unresolved enums are left untouched.
        /// </summary>
        private static void ApplyStatusEnumToField(ChangeStatusAction changeStatus, SolveLix.DatatypeSystem.Contracts.IDataTypeManager typesManager)
        {
            var statusEnum = changeStatus.ResolveStatusEnum(typesManager);
            if (statusEnum == null) return;
            if (changeStatus.StatusField is PlainDataObjectProperty appFieldProperty)
            {
                appFieldProperty.SpecialDataType = statusEnum.Guid;
            }
        }

        private static CustomViewerOption[] BuildStatusOptions(SolveLix.CodeCruiser.Data.Contracts.Types.IEnumType statusEnum)
        {
            // Returns null rather than an empty array when there are no values.
            if (statusEnum?.Values == null || statusEnum.Values.Count == 0) return null;
            return statusEnum.Values
                .Select(member => new CustomViewerOption
                {
                    Name = string.IsNullOrWhiteSpace(member.Description) ? member.Name : member.Description,
                    Value = member.Value is ConstantInputValue constant
                        ? UnwrapJsonElement(constant.Value) ?? member.Name
                        : member.Name,
                    Color = ToHexColor(member.Color),
                })
                .ToArray();
        }

        /// <summary>
        /// Converts a JsonElement into a plain CLR value, and any other object passes through
        /// unchanged. Numbers are read as long first, then as decimal, then as raw text; for
        /// example 3 gives 3L and 2.5 gives 2.5m. JSON null and undefined give null, which makes
        /// the caller fall back to the member name.
        /// </summary>
        private static object UnwrapJsonElement(object value)
        {
            return value is not JsonElement element
                ? value
                : element.ValueKind switch
                {
                    JsonValueKind.String => element.GetString(),
                    JsonValueKind.Number => element.TryGetInt64(out var i)
                        ? i
                        : (element.TryGetDecimal(out var d) ? d : element.ToString()),
                    JsonValueKind.True => true,
                    JsonValueKind.False => false,
                    JsonValueKind.Null or JsonValueKind.Undefined => null,
                    _ => element.ToString(),
                };
        }

        /// <summary>
        /// Only an exact three-byte array is formatted, with each byte as two uppercase hex digits:
        /// {255, 128, 0} becomes "#FF8000". Anything else gives null.
        /// </summary>
        private static string ToHexColor(byte[] color)
        {
            if (color == null || color.Length != 3) return null;
            return $"#{color[0]:X2}{color[1]:X2}{color[2]:X2}";
        }

        public static System.Collections.Generic.IReadOnlyCollection<GetActionsGuiSettingsMethodExport> CreateGetMethods(Screen screen, IGuiWorkActionExportContext context)
        {
            // Only descendants that have actions are visited, each wrapped with the screen's name.
            // Create can return null, and such nulls are kept in the list.
            var methods =
                screen.Children.Recursive()
                    .Where(screenItem => screenItem.HasActions)
                    .Select(screenItem => Create(screenItem.GetWrapper(null, null, screen.Name), context))
                    .ToList();

            if (screen.HasActions)
            {
                // The screen's own method goes to index 0, ahead of all child methods.
                methods.Insert(0, Create(screen, context));
            }

            return methods;
        }
    }
}
