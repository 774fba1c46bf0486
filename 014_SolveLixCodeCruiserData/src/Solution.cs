/*
 * Holds a project's in-memory model (a Module plus settings) and delegates all reading, saving,
 * naming and resource storage to a swappable SolutionSerialization backend. Loading goes through
 * the internal constructor, which pulls name, settings and module from the backend. After loading,
 * HandleBackCompatibility upgrades older on-disk models step by step and saves, and
 * HandleBackCompatibilityOrigin separately brings the module's origin-template content up to the
 * origin solution's level. Static helpers seed new modules with defaults, a single default
 * database connection, standard controls and value formats. Save can switch backend type, copying
 * resources across and rolling back to the old backend if the copy or save throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Connections;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.Binary;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data
{
    [Serializable]
    public sealed class Solution : BaseTreeItemModel, Contracts.Solution.ISolution, IDisposable
    {
        /// <summary>
        /// Target version for HandleBackCompatibility: a header equal to this skips all migration
        /// steps, and any lower header runs every step whose threshold is above it.
        /// </summary>
        internal static readonly Version CurrentVersion = new Version(2, 0, 0, 20);

        /// <summary>
        /// Only the module is left out of the NonSerialized set, so binary runtime serialization of
        /// this object carries the module while settings, resources and backend are rebuilt by the
        /// constructor.
        /// </summary>
        private Module _module;
        [NonSerialized]
        private Contracts.Solution.SolutionSettings _settings;
        [NonSerialized]
        private readonly Contracts.Resources.IResourceManager _resourceManager;
        [NonSerialized]
        private SolutionSerialization _serialization;

        internal static void HandleBackCompatibility(Solution result)
        {
            var header = result.GetHeader();
            if (header.Version == CurrentVersion)
            {
                return;
            }

            // Each step page of every wizard, including nested pages returned by GetAllPages, has
            // its controls moved.
            if (header.Version < new Version(2, 0, 0, 1))
            {
                foreach (var stepWizardPage in result.Module.Wizards.SelectMany(w => w.GetAllPages().OfType<StepWizardPage>()))
                {
                    StepWizardPage.MoveControls(stepWizardPage);
                }
            }

            if (header.Version < new Version(2, 0, 0, 2))
            {
                // Walks every screen's full child tree, takes the details blocks placed in block
                // regions and visits each of their properties.
                foreach (var screenBlockProperty in result.Module.ScreenGroups.SelectMany(g => g.Screens).SelectMany(s => s.Children.Recursive())
                             .OfType<BlockRegion>().Select(r => r.ScreenBlock).OfType<DetailsScreenBlock>().SelectMany(sb => sb.Properties))
                {
                    if (!screenBlockProperty.LabelOnTop)
                    {
                        // The cast requires a side-label property to carry a
                        // ControlLabelStandAloneAppearance; any other appearance type makes this
                        // throw InvalidCastException. The label then goes one column left of its
                        // control, e.g. control in column 3 puts the label in column 2.
                        var controlLabelStandAloneAppearance = (ControlLabelStandAloneAppearance) screenBlockProperty.Appearance;
                        controlLabelStandAloneAppearance.Label.Grid.Column = controlLabelStandAloneAppearance.Control.Grid.Column - 1;
                    }
                }
            }

            if (header.Version < new Version(2, 0, 0, 3))
            {
                foreach (var pathDataQueryProperty in result.Module.DataQueries.SelectMany(q => q.Properties).OfType<PathDataQueryProperty>())
                {
                    PathDataQueryProperty.RebuildPath(pathDataQueryProperty);
                }
            }

            if (header.Version < new Version(2, 0, 0, 4))
            {
                // Rebinds screen-block fields to the entity fields of their data source. A field
                // already found in the entity is left alone. A path-based field that is not found
                // is matched by equal Path instead, and if nothing matches FirstOrDefault yields
                // null, so EntityProperty is set to null.
                foreach (var blockRegion in result.Module.ScreenGroups.SelectMany(g => g.Screens).SelectMany(s => s.Children.Recursive()).OfType<BlockRegion>())
                {
                    if ((blockRegion.ScreenBlock is IScreenBlockWithFields screenBlockWithFields))
                    {
                        foreach (var property in screenBlockWithFields.Properties)
                        {
                            var entityField = screenBlockWithFields.DataSource.Entity.Fields.FirstOrDefault(f => f == property.EntityProperty);
                            if (entityField == null)
                            {
                                var pathProperty = property.EntityProperty as PathDataQueryProperty;
                                if (pathProperty != null)
                                {
                                    entityField = screenBlockWithFields.DataSource.Entity.Fields.OfType<PathDataQueryProperty>()
                                        .FirstOrDefault(f => f.Path.Equals(pathProperty.Path));
                                    property.EntityProperty = entityField;
                                }
                            }
                        }
                    }
                }
            }

            if (header.Version < new Version(2, 0, 0, 5))
            {
                foreach (var blockRegion in result.Module.ScreenGroups.SelectMany(g => g.Screens).SelectMany(s => s.Children.Recursive()).OfType<BlockRegion>())
                {
                    if (blockRegion.ScreenBlock is GridScreenBlock gridScreenBlock)
                    {
                        // Older grids get paging switched on with a page size of 100.
                        gridScreenBlock.EnabledPaging = true;
                        gridScreenBlock.ItemsOnPage = 100;
                    }
                }
            }

            if (header.Version < new Version(2, 0, 0, 6))
            {
                foreach (var blockRegion in result.Module.ScreenGroups.SelectMany(g => g.Screens).SelectMany(s => s.Children.Recursive()).OfType<BlockRegion>())
                {
                    foreach (var input in blockRegion.Actions.Recursive().OfType<Contracts.Actions.IAction>().SelectMany(a => a.Inputs))
                    {
                        // Only inputs holding something other than the shared default-value
                        // instance are marked as initialized; inputs still on the default are left
                        // untouched.
                        if (!Equals(input.Value, Contracts.Actions.Inputs.DefaultInputValue.Instance))
                        {
                            Actions.Inputs.Input.SetInitializedValue(input);
                        }
                    }
                }
            }

            if (header.Version < new Version(2, 0, 0, 7))
            {
                // Default formats and controls are appended to whatever the module already has; no
                // check for existing names is made here.
                AddDefaultFormats(result);
                AddDefaultControls(result);
            }

            if (header.Version < new Version(2, 0, 0, 8))
            {
                foreach (var type in result.Module.CustomTypes)
                {
                    // Property indexes restart at 1 for each custom type, so a type with three
                    // properties gets 1, 2, 3, after which the type's counter is restored from
                    // those values.
                    var index = 0;
                    foreach (var property in type.Properties)
                    {
                        property.UniqueIndex = ++index;
                    }

                    type.RestoreUniquePropertyIndexCounter();
                }

                foreach (var wizard in result.Module.Wizards)
                {
                    wizard.MoveToModelBackCompatibility();
                }
            }

            if (header.Version < new Version(2, 0, 0, 9))
            {
                foreach (var dataObject in result.Module.DataObjects)
                {
                    dataObject.SetCUDActionGuids();
                }
            }

            if (header.Version < new Version(2, 0, 0, 12))
            {
                foreach (var dataQuery in result.Module.DataQueries)
                {
                    dataQuery.SetCUDActionGuids();
                }
            }

            if (header.Version < new Version(2, 0, 0, 10))
            {
                // Every property of every details block is set to end its line and span one line.
                foreach (var blockRegion in result.Module.ScreenGroups.SelectMany(g => g.Screens).SelectMany(s => s.Children.Recursive()).OfType<BlockRegion>())
                {
                    if (blockRegion.ScreenBlock.Type == ScreenBlockType.Details)
                    {
                        if (blockRegion.ScreenBlock is DetailsScreenBlock detailsScreenBlock)
                        {
                            foreach (var property in detailsScreenBlock.Properties)
                            {
                                property.IsEndLine = true;
                                property.LineCount = 1;
                            }
                        }
                    }
                }
            }

            if (header.Version < new Version(2, 0, 0, 11))
            {
                foreach (var blockRegion in result.Module.ScreenGroups.SelectMany(g => g.Screens).SelectMany(s => s.Children.Recursive()).OfType<BlockRegion>())
                {
                    if (blockRegion.ScreenBlock.Type == ScreenBlockType.Grid)
                    {
                        if (blockRegion.ScreenBlock is GridScreenBlock gridScreenBlock)
                        {
                            gridScreenBlock.WrapDataInGridCell = true;
                        }
                    }
                }
            }

            // Replaces each secured item's security object with a newly created one carrying the
            // old settings, covering data objects and their properties, data queries and their
            // plain fields, screen blocks in block regions, and server and client action
            // implementations.
            if (header.Version < new Version(2, 0, 0, 12))
            {
                foreach (var dataObject in result.Module.DataObjects)
                {
                    ConvertToSeparatedPermissions(dataObject);
                    foreach (var dataObjectProperty in dataObject.Properties)
                    {
                        ConvertToSeparatedPermissions(dataObjectProperty);
                    }
                }

                foreach (var dataQuery in result.Module.DataQueries)
                {
                    ConvertToSeparatedPermissions(dataQuery);
                    foreach (var dataQueryProperty in dataQuery.GetPlainFields())
                    {
                        ConvertToSeparatedPermissions(dataQueryProperty);
                    }
                }

                foreach (var screenBlock in result.Module.ScreenGroups.SelectMany(g => g.Screens).SelectMany(s => s.Children.Recursive())
                             .OfType<BlockRegion>().Select(r => r.ScreenBlock).OfType<ScreenBlock>())
                {
                    ConvertToSeparatedPermissions(screenBlock);
                }

                foreach (var serverActionImplementation in result.Module.ServerActionServices.SelectMany(service => service.Implementations))
                {
                    ConvertToSeparatedPermissions(serverActionImplementation);
                }

                foreach (var clientActionImplementation in result.Module.ClientActionServices.SelectMany(service => service.Implementations))
                {
                    ConvertToSeparatedPermissions(clientActionImplementation);
                }
            }

            if (header.Version < new Version(2, 0, 0, 13))
            {
                // PredefinedId values 1 and 4 select the system permissions to drop. ToList takes
                // a snapshot first, so Remove does not change the collection that the query is
                // still enumerating.
                foreach (var systemPermission in result.Module.GlobalPermissions.Permissions.OfType<Contracts.Security.SystemGlobalPermission>().Where(
                                              p => p.PredefinedId is 1 or 4)
                             .ToList())
                {
                    result.Module.GlobalPermissions.Permissions.Remove(systemPermission);
                }
            }

            if (header.Version < new Version(2, 0, 0, 14))
            {
                foreach (var relation in result.Module.DataObjects.SelectMany(d => d.Relations.Where(r => r.ParentEntity is ExternalSourceDataObject)))
                {
                    relation.DatabaseMapping = null;
                }
            }

            if (header.Version < new Version(2, 0, 0, 15))
            {
                // Rebuilds the global permission list in its original order: system permissions
                // are kept as they are, and every other one is replaced by a UserGlobalPermission
                // with the same Guid, Name, DisplayName and Description.
                var originalPermissions = result.Module.GlobalPermissions.Permissions;
                var permissions = originalPermissions.ToList();
                originalPermissions.Clear();
                foreach (var permission in permissions)
                {
                    if (permission.IsSystem)
                    {
                        originalPermissions.Add(permission);
                    }
                    else
                    {
                        originalPermissions.Add(new Contracts.Security.UserGlobalPermission(permission.Guid)
                                                {
                                                    Name = permission.Name, DisplayName = permission.DisplayName, Description = permission.Description
                                                });
                    }
                }
            }

            if (header.Version < new Version(2, 0, 0, 17))
            {
                foreach (var r in result.Module.GetAllRelations())
                {
                    r.IsVirtual = r.DatabaseMapping == null;
                }
            }

            if (header.Version < new Version(2, 0, 0, 18))
            {
                foreach (var so in result.Module.GetAllSecurityObjects().OfType<SecurityObject>())
                {
                    foreach (var holder in so.Holders.Where(h => h.AutoGenerated == null))
                    {
                        PermissionHolder.RestoreAutoGenerated(holder);
                    }
                }
            }

            if (header.Version < new Version(2, 0, 0, 19))
            {
                // Format "D" gives the hyphenated 32-digit form, so each upgraded module gets its
                // own new identifier.
                result.Module.UserSecretsId = Guid.NewGuid().ToString("D");
            }
            
            if (header.Version < new Version(2, 0, 0, 20))
            {
                result.Module.IngressPort = 10001;
            }

            // Persists the upgraded model through the current backend so that later loads need not
            // repeat these steps.
            result.Save();
        }

        /// <summary>
        /// Builds a fresh security object for the model, copies the old object's holder settings
        /// into it, then installs it in place of the old one.
        /// </summary>
        private static void ConvertToSeparatedPermissions(Common.SecuredBaseTreeItemModel model)
        {
            var newSecurity = model.CreateSecurityObject();
            var oldSecurity = model.Security;
            ConvertToSeparatedPermissions(newSecurity, oldSecurity);
            Common.SecuredBaseTreeItemModel.SetSecurityObject(model, newSecurity);
        }

        private static void ConvertToSeparatedPermissions(SecurityObject security, SecurityObject oldSecurity)
        {
            // Old holders are matched to new ones by holder Type; a type the new security object
            // has no holder for is skipped and its old setting is dropped.
            foreach (var permissionHolder in oldSecurity.GetPermissionHolders())
            {
                var permissionHolderType = security.GetPermissionHolder(permissionHolder.Type);
                if (permissionHolderType != null)
                {
                    ConvertToSeparatedPermission(permissionHolderType, PermissionHolder.GetRawPermission(permissionHolder), SecurityObject.GetIsPrivate(oldSecurity),
                        SecurityObject.GetIsEnabled(oldSecurity));
                }
            }
        }

        /// <summary>
        /// Maps one old-style permission onto a holder of the new security object. A private old
        /// security object wins over the permission itself; a null permission leaves the holder
        /// exactly as CreateSecurityObject made it.
        /// </summary>
        private static void ConvertToSeparatedPermission(PermissionHolder holder, Contracts.Security.Permission oldPermission, bool isPrivate, bool isEnabled)
        {
            if (isPrivate)
            {
                // Any private old object turns each matched holder private, whatever its
                // individual permission was.
                holder.SetPrivate(false);
                return;
            }

            if (oldPermission == null)
            {
                return;
            }

            switch (oldPermission.FunctionalType)
            {
                case Contracts.Security.PermissionFunctionalType.AutoGenerated:
                    PermissionHolder.SetAutoGenerated(holder, (Contracts.Security.AutoGeneratedPermission) oldPermission);
                    break;

                case Contracts.Security.PermissionFunctionalType.None:
                    holder.SetInherited(false);
                    break;

                case Contracts.Security.PermissionFunctionalType.Inherited:
                    // Inherited permissions are the only case where the old permission object is
                    // assigned directly; the other cases switch a mode on the holder.
                    holder.Permission = oldPermission;
                    break;

                case Contracts.Security.PermissionFunctionalType.Private:
                    holder.SetPrivate(false);
                    break;

                case Contracts.Security.PermissionFunctionalType.FromParent:
                    holder.SetFromParent(false);
                    break;

                default:
                    // A functional type outside the five handled cases stops the whole migration
                    // with an exception.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static void HandleBackCompatibilityOrigin(Solution result, Solution origin)
        {
            if (origin == null)
            {
                throw new ArgumentNullException(nameof(origin));
            }

            if (result.Module.OriginVersion == origin.Module.OriginVersion)
            {
                return;
            }

            if (result.Module.OriginVersion == new Version(0, 0, 0, 0))
            {
                foreach (var entity in origin.Module.DataObjects)
                {
                    result.Module.DataObjects.Add(entity);
                }

                foreach (var query in origin.Module.DataQueries)
                {
                    result.Module.DataQueries.Add(query);
                }

                foreach (var group in origin.Module.ScreenGroups)
                {
                    result.Module.ScreenGroups.Add(group);
                }

                foreach (var wizard in origin.Module.Wizards)
                {
                    result.Module.Wizards.Add(wizard);
                }

                foreach (var clientService in origin.Module.ClientActionServices)
                {
                    result.Module.ClientActionServices.Add(clientService);
                }

                foreach (var clientContext in origin.Module.ClientContexts)
                {
                    result.Module.ClientContexts.Add(clientContext);
                }

                foreach (var serverActionService in origin.Module.ServerActionServices)
                {
                    result.Module.ServerActionServices.Add(serverActionService);
                }

                foreach (var serverContext in origin.Module.ServerContexts)
                {
                    result.Module.ServerContexts.Add(serverContext);
                }

                foreach (var enumType in origin.Module.Enums)
                {
                    result.Module.Enums.Add(enumType);
                }

                foreach (var customType in origin.Module.CustomTypes)
                {
                    result.Module.CustomTypes.Add(customType);
                }

                // System global permissions are not added; only user-defined ones come over from
                // the origin.
                foreach (var globalPermission in origin.Module.GlobalPermissions.Permissions.Where(p => !p.IsSystem))
                {
                    result.Module.GlobalPermissions.Permissions.Add(globalPermission);
                }

                result.Module.OriginVersion = origin.Module.OriginVersion;
                return;
            }

            if (result.Module.OriginVersion == new Version(1, 0, 0, 1))
            {
                // Enumerable.First throws InvalidOperationException when no item matches, so the
                // origin must contain SysRefreshToken, its relation to SysUser, and a result
                // SysUser with plain properties named like each relation field's ChildField.
                var newUserToken = origin.Module.DataObjects.First(o => o.Name == "SysRefreshToken");
                result.Module.DataObjects.Add(newUserToken);
                var userUserRelation = newUserToken.Relations.First(r => r.ParentEntity.Name == "SysUser");
                var currentUser = result.Module.DataObjects.First(o => o.Name == "SysUser");
                // The added token's relation to SysUser is repointed from the origin's SysUser to
                // the result's SysUser, and each relation field's ChildField to the same-named
                // plain property there.
                userUserRelation.ParentEntity = currentUser;
                foreach (var field in userUserRelation.Fields)
                {
                    field.ChildField = currentUser.GetPlainProperties().First(p => p.Name == field.ChildField.Name);
                }

                result.Module.OriginVersion = new Version(1, 0, 0, 2);
            }

            if (result.Module.OriginVersion == new Version(1, 0, 0, 2))
            {
                var originSysUser = origin.Module.DataObjects.First(o => o.Name == "SysUser");
                var newSysUser = result.Module.DataObjects.First(o => o.Name == "SysUser");
                // Adds the origin's CreateDate property to the result's SysUser.
                newSysUser.Properties.Add(originSysUser.Properties.First(p => p.Name == "CreateDate"));

                result.Module.OriginVersion = new Version(1, 0, 0, 3);
            }

            // No model changes are needed for this step; only the version moves on so the next
            // block runs.
            if (result.Module.OriginVersion == new Version(1, 0, 0, 3))
            {
                result.Module.OriginVersion = new Version(1, 0, 0, 4);
            }

            if (result.Module.OriginVersion == new Version(1, 0, 0, 4))
            {
                var originSysUser = origin.Module.DataObjects.First(o => o.Name == "SysUser");
                var newSysUser = result.Module.DataObjects.First(o => o.Name == "SysUser");
                // The three old termination fields are removed if present; a missing one is
                // skipped quietly.
                SafeDeleteProperty(newSysUser, "TerminationAccountName");
                SafeDeleteProperty(newSysUser, "TerminationDisplayName");
                SafeDeleteProperty(newSysUser, "TerminationEMail");
                // The old TerminationDate and IsDeleted properties are kept as objects but take
                // the name, display name, code default and database mapping of the origin's
                // DeactivationDate and IsDeactivated. Both casts require plain data object
                // properties.
                var newSysUserProp1 = (PlainDataObjectProperty) newSysUser.Properties.First(p => p.Name == "TerminationDate");
                var orgSysUserProp1 = (PlainDataObjectProperty) originSysUser.Properties.First(p => p.Name == "DeactivationDate");
                newSysUserProp1.Name = orgSysUserProp1.Name;
                newSysUserProp1.DisplayName = orgSysUserProp1.DisplayName;
                newSysUserProp1.CodeDefault = orgSysUserProp1.CodeDefault;
                newSysUserProp1.DatabaseMapping = orgSysUserProp1.DatabaseMapping;
                var newSysUserProp2 = (PlainDataObjectProperty) newSysUser.Properties.First(p => p.Name == "IsDeleted");
                var orgSysUserProp2 = (PlainDataObjectProperty) originSysUser.Properties.First(p => p.Name == "IsDeactivated");
                newSysUserProp2.Name = orgSysUserProp2.Name;
                newSysUserProp2.DisplayName = orgSysUserProp2.DisplayName;
                newSysUserProp2.CodeDefault = orgSysUserProp2.CodeDefault;
                newSysUserProp2.DatabaseMapping = orgSysUserProp2.DatabaseMapping;

                result.Module.OriginVersion = new Version(1, 0, 0, 5);
            }

            if (result.Module.OriginVersion == new Version(1, 0, 0, 5))
            {
                UpdateDatabaseMapping(result, origin, "SysRole", "Name");
                UpdateDatabaseMapping(result, origin, "SysRole", "Description");
                UpdateDatabaseMapping(result, origin, "SysUser", "Description");

                result.Module.OriginVersion = new Version(1, 0, 0, 6);
            }
        }

        /// <summary>
        /// Removes the named property if one exists. Returns false when no property has that name,
        /// otherwise whatever RemoveProperty reports; the callers here ignore the result.
        /// </summary>
        private static bool SafeDeleteProperty(Contracts.DataObjects.IDataObject entity, string propertyName)
        {
            var propertyToRemove = entity.Properties.FirstOrDefault(p => p.Name == propertyName);
            if (propertyToRemove == null)
            {
                return false;
            }

            return entity.RemoveProperty(propertyToRemove);
        }

        /// <summary>
        /// Copies one property's database mapping from origin to result. It does nothing if either
        /// side lacks the data object or the property, or if the property is not a
        /// PlainDataObjectProperty, since the as cast yields null.
        /// </summary>
        private static void UpdateDatabaseMapping(Solution result, Solution origin, string dataObjectName, string propertyName)
        {
            var targetProperty = result.Module.DataObjects.FirstOrDefault(
                                     o => o.Name == dataObjectName)?.Properties.FirstOrDefault(
                                     p => p.Name == propertyName) as PlainDataObjectProperty;
            if (targetProperty == null)
            {
                return;
            }

            var sourceProperty = origin.Module.DataObjects.FirstOrDefault(
                                     o => o.Name == dataObjectName)?.Properties.FirstOrDefault(
                                     p => p.Name == propertyName) as PlainDataObjectProperty;
            if (sourceProperty == null)
            {
                // ReSharper disable once RedundantJumpStatement
                return;
            }

            targetProperty.DatabaseMapping = sourceProperty.DatabaseMapping;
        }

        /// <summary>
        /// New in-memory solution backed by a binary serialization. The object initializer runs
        /// after the constructor, so the empty Module replaces whatever the constructor read from
        /// the backend.
        /// </summary>
        public static Solution Create(SolutionSerializationContext context)
        {
            return new Solution(new SolutionSerializationBinary(context, null, null))
                   {
                       Module = new Module()
                   };
        }

        public static void SetModule(Solution solution, Module module)
        {
            solution.Module = module;
        }

        public static void InitModuleByDefault(Module module)
        {
            // Initializes the module with the name "Module" and the current OS user name, then
            // applies the standard new-project switches.
            module.Init("Module", Environment.UserName, null);
            ApplyNewProjectDefaults(module);
        }

        /// <summary>
        /// Turns on registration, password restore and all MCP app-settings options; nothing here
        /// switches an option off.
        /// </summary>
        public static void ApplyNewProjectDefaults(Module module)
        {
            module.AllowRegistration = true;
            module.AllowPasswordRestore = true;
            module.McpAppsettingsEnabled = true;
            module.ExportMcpRegistriesFromDomain = true;
            module.McpAppsettingsEnableWriteTools = true;
            module.McpAppsettingsEnableQueryTools = true;
            module.McpAppsettingsEnableSchemaTools = true;
            module.McpAppsettingsAllowActions = true;
        }

        public static void InitDefaultConnection(Module module, SolveLix.Database.Contracts.Objects.IDatabaseConnectionSettings defaultConnection)
        {
            // Clearing first leaves exactly one connection, named "Default", which is also set as
            // the module's default.
            module.DatabaseConnections.Clear();
            var connection = new DatabaseConnection(defaultConnection)
                             {
                                 Name = "Default"
                             };
            module.DatabaseConnections.Add(connection);
            module.DefaultConnection = connection;
        }

        /// <summary>
        /// Appends three controls, named Combobox, DatePicker and TextEdit.
        /// </summary>
        public static void AddDefaultControls(Solution solution)
        {
            var controls = solution.Module.Controls;
            controls.Add(new Controls.Control
                         {
                             Name = "Combobox"
                         });
            controls.Add(new Controls.Control
                         {
                             Name = "DatePicker"
                         });
            controls.Add(new Controls.Control
                         {
                             Name = "TextEdit"
                         });
        }

        /// <summary>
        /// Appends five value formats. Only shortdatetime is marked as the default for DateTime and
        /// DateTimeOffset; the other date formats are merely supported for those types, and
        /// currency is supported for Decimal, Double and Float.
        /// </summary>
        public static void AddDefaultFormats(Solution solution)
        {
            var formats = solution.Module.Formats;
            formats.Add(new ValueFormatting
                        {
                            Name = "shortdatetime",
                            DisplayName = "Short date and time",
                            Format = "DD.MM.YYYY HH:mm",
                            SupportedDataTypes = {StandardDataTypes.DateTime, StandardDataTypes.DateTimeOffset},
                            DefaultForDataTypes = {StandardDataTypes.DateTime, StandardDataTypes.DateTimeOffset}
                        });
            formats.Add(new ValueFormatting
                        {
                            Name = "shortdate",
                            DisplayName = "Short date",
                            Format = "DD.MM.YYYY",
                            SupportedDataTypes = {StandardDataTypes.DateTime, StandardDataTypes.DateTimeOffset}
                        });
            formats.Add(new ValueFormatting
                        {
                            Name = "shorttime",
                            DisplayName = "Short time",
                            Format = "HH:mm",
                            SupportedDataTypes = {StandardDataTypes.DateTime, StandardDataTypes.DateTimeOffset}
                        });
            formats.Add(new ValueFormatting
                        {
                            Name = "year",
                            DisplayName = "Year",
                            Format = "YYYY",
                            SupportedDataTypes = {StandardDataTypes.DateTime, StandardDataTypes.DateTimeOffset}
                        });
            formats.Add(new ValueFormatting
                        {
                            Name = "currency",
                            DisplayName = "Currency",
                            Format = "0,0[.]00 $",
                            SupportedDataTypes = {StandardDataTypes.Decimal, StandardDataTypes.Double, StandardDataTypes.Float}
                        });
        }

        /// <param name="context">solution context</param>
        /// <param name="solutionPath">solution path to json file with extension</param>
        /// <param name="migrationPath">optional path to migration</param>
        public static Solution CreateJsonProject(SolutionSerializationContext context, string solutionPath, string migrationPath = null)
        {
            // Both the context and a non-blank path are required; a blank or whitespace-only path
            // throws ArgumentNullException.
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (string.IsNullOrWhiteSpace(solutionPath))
            {
                throw new ArgumentNullException(nameof(solutionPath));
            }

            var solution = new Solution(SolutionSerializationJsonProject.CreateNew(context, solutionPath, migrationPath));

            // A new JSON project is passed through the migration steps, which save it unless its
            // header already equals CurrentVersion.
            HandleBackCompatibility(solution);

            return solution;
        }

        /// <summary>
        /// The backend must be assigned first, because the Name setter and the reads below go
        /// through it. Settings fall back to a fresh default object when the backend returns null.
        /// </summary>
        internal Solution(SolutionSerialization serialization)
        {
            _serialization = serialization;
            _resourceManager = new ResourceManager(this);
            Name = _serialization.SolutionName;
            Settings = _serialization.ReadSettings();
            Module = _serialization.ReadModule();
        }

        public Contracts.Resources.IResourceManager ResourceManager => _resourceManager;

        public Contracts.Solution.SerializationType SerializationType => _serialization.Type;

        [System.Text.Json.Serialization.JsonIgnore]
        public override string Name
        {
            // The name comes from the backend rather than the base class; the setter keeps both in
            // step and skips the write when the base name is already equal.
            get => _serialization.SolutionName;
            set
            {
                if (base.Name == value)
                {
                    return;
                }

                base.Name = value;
                _serialization.SetSolutionName(value);
            }
        }

        public string SolutionPath => _serialization.SolutionPath;

        /// <summary>
        /// A solution with no path, null or empty, has not been stored anywhere yet.
        /// </summary>
        public bool IsNew => string.IsNullOrEmpty(SolutionPath);

        /// <summary>
        /// With type None or the current type, it saves in place, first moving to solutionPath if
        /// one is given; base.Name is set directly there so the name read back from the new path is
        /// not written to the backend again. Any other type needs a path and builds a new backend
        /// for it.
        /// </summary>
        public void Save(string solutionPath = null, Contracts.Solution.SerializationType type = Contracts.Solution.SerializationType.None, string migrationPath = null)
        {
            if (type == Contracts.Solution.SerializationType.None || _serialization.Type == type)
            {
                if (!string.IsNullOrEmpty(solutionPath))
                {
                    _serialization.SetSolutionPath(solutionPath);
                    base.Name = _serialization.SolutionName;
                }

                _serialization.Save(this);
            }
            else
            {
                if (string.IsNullOrEmpty(solutionPath))
                {
                    throw new ArgumentNullException(nameof(solutionPath));
                }

                var oldSerialization = _serialization;
                // The new backend is swapped in before saving so Save writes through it; resources
                // are copied from the old one first.
                _serialization = SolutionSerialization.CreateForType(_serialization.Context, type, solutionPath, migrationPath);

                try
                {
                    oldSerialization.CopyResourcesTo(_serialization);
                    _serialization.Save(this);
                }
                catch
                {
                    // On any failure the half-made backend is disposed and the old one restored
                    // before rethrowing, so the solution stays usable with its previous storage.
                    _serialization.Dispose();
                    _serialization = oldSerialization;
                    throw;
                }

                // The old backend is disposed only after the new one has saved successfully.
                oldSerialization.Dispose();
            }
        }

        public Contracts.Solution.SolutionSettings Settings
        {
            get => _settings;
            // Assigning null stores a new default settings object, so Settings is non-null after
            // any assignment.
            set => _settings = value ?? new Contracts.Solution.SolutionSettings();
        }

        Contracts.Solution.IModule Contracts.Solution.ISolution.Module => Module;

        public Module Module
        {
            get => _module;
            internal set => _module = value;
        }

        IEnumerable<Contracts.DataObjects.IDataObject> Contracts.Solution.IDataObjectContainer.DataObjects => Module.DataObjects;

        public SolutionSerialization GetSerialization()
        {
            return _serialization;
        }

        public SolutionHeader GetHeader()
        {
            return _serialization.ReadHeader();
        }

        /// <summary>
        /// The copy wraps the same backend object and rereads settings and module from it;
        /// disposing either solution disposes that shared backend.
        /// </summary>
        public Solution ShallowCopy()
        {
            return new Solution(_serialization);
        }

        internal Contracts.Resources.ResFileLink AddResource(string filePath)
        {
            // The stream stays open only while the resource is saved, and only the file name is
            // passed on, without its directory.
            using (var stream = File.OpenRead(filePath))
            {
                string filename = Path.GetFileName(filePath);
                return AddResource(filename, stream);
            }
        }

        internal Contracts.Resources.ResFileLink AddResource(string filename, Stream stream)
        {
            return _serialization.SaveResource(filename, stream);
        }

        internal bool RemoveResource(Contracts.Resources.ResFileLink link)
        {
            return _serialization.RemoveResource(link);
        }

        internal Stream GetResource(Contracts.Resources.ResFileLink link)
        {
            return _serialization.ReadResource(link);
        }

        internal IEnumerable<Contracts.Resources.ResFileLink> GetResourceLinks(Contracts.Resources.ResourceGroup group)
        {
            return _serialization.GetResourceLinks(group);
        }

        public void Dispose()
        {
            _serialization.Dispose();
        }

        public void CopySerialization(Solution origin)
        {
            if (origin == null)
            {
                throw new ArgumentNullException(nameof(origin));
            }

            // Replaces this solution's backend with a copy made from the origin's, so later saves
            // and resource calls go to the copy.
            _serialization = origin._serialization.Copy();
        }
    }
}
