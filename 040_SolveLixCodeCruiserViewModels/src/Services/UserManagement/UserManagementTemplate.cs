/*
 * Declares the user management template as fixed data: two data queries that join the
 * role-permission and user-role link objects to role and permission fields, four wizards, two
 * master-detail screens and one permission. The parts refer to each other only through the string
 * constants at the top, so a wizard, query or data object is tied to a screen or permission by
 * name alone. Each collection comes from an iterator method and is stored unevaluated, so every
 * enumeration builds fresh descriptor objects.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{

    // ReSharper disable once InconsistentNaming
    internal sealed class UserManagementTemplate : IUserManagementTemplate
    {
        #region Constants, Data Member, Constructor, etc

        /// <summary>
        /// The five data object names, the two query names and the four wizard names are each used
        /// in more than one descriptor below; a rename must go through these constants or the cross
        /// references stop matching.
        /// </summary>
        private const string PermissionDataObjectName = "SysPermission";
        private const string RoleDataObjectName = "SysRole";
        private const string RolePermissionDataObjectName = "SysRolePermission";
        private const string UserDataObjectName = "SysUser";
        private const string UserRoleDataObjectName = "SysUserRole";
        private const string UserManagementContainerName = "UserManagement";
        private const string UserManagementContainerDisplayName = "User Management";
        private const string RolePermissionDataQueryName = "RolePermissionQuery";
        private const string UserRoleDataQueryName = "UserRoleQuery";
        private const string RolePermissionScreenDisplayName = "Roles";
        private const string RolePermissionScreenName = "RolePermissionScreen";
        private const string RolePermissionScreenTabName = "Permissions";
        private const string UserRoleScreenDisplayName = "Users";
        private const string UserRoleScreenName = "UserRoleScreen";
        private const string UserRoleScreenTabName = "Roles";
        private const string RoleWizardName = "RoleWizard";
        private const string RolePermissionWizardName = "RolePermissionWizard";
        private const string UserWizardName = "UserWizard";
        private const string UserRoleWizardName = "UserRoleWizard";
        private const string UserManagementPermissionName = "UserManagement";
        private const string UserManagementPermissionDescription = "Allows user management";

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="UserManagementTemplate" /> class.
        /// </summary>
        public UserManagementTemplate()
        {
            // The iterator methods return unevaluated sequences, so nothing in them runs here.
            // Each enumeration of Queries, Wizards, Screens or Permissions reruns its method and
            // creates new descriptor instances, and any exception from a descriptor constructor
            // appears at enumeration, not here. The order of these four assignments therefore has
            // no effect.
            Queries = GetQueries();
            this.Wizards = GetWizards();
            Screens = GetScreens();
            Permissions = GetPermissions();
        }

        /// <summary>
        /// Yields the two queries that the screens use as detail blocks. Each lists fields of its
        /// primary link object plus fields of the joined role or permission object, which
        /// DataQueryFactory reaches through navigation properties.
        /// </summary>
        private static IEnumerable<IDataQueryDescriptor> GetQueries()
        {
            // The filter names joined role fields in the form data object, underscore, property,
            // such as SysRole_IsOwnByUser. It keeps rows where IsOwnByUser is false and
            // OwnerUserID equals -1, with both conditions combined by And.
            yield return new DataQueryDescriptor(RolePermissionDataObjectName, RolePermissionDataQueryName,
                new[]
                {
                    new DataObjectPropertyDescriptor(RolePermissionDataObjectName, "Id"),
                    new DataObjectPropertyDescriptor(RolePermissionDataObjectName, "RoleId"),
                    new DataObjectPropertyDescriptor(RolePermissionDataObjectName, "PermissionId"),
                    new DataObjectPropertyDescriptor(PermissionDataObjectName, "DisplayName"),
                    new DataObjectPropertyDescriptor(PermissionDataObjectName, "Description"),
                    new DataObjectPropertyDescriptor(RoleDataObjectName, "Name"),
                    new DataObjectPropertyDescriptor(RoleDataObjectName, "Description"),
                    new DataObjectPropertyDescriptor(RoleDataObjectName, "IsOwnByUser"),
                    new DataObjectPropertyDescriptor(RoleDataObjectName, "OwnerUserID")
                },
                new FilterSetDescriptior(FilterCompositionLogicalOperator.And,
                    new[]
                    {
                        new FilterDescriptor("SysRole_IsOwnByUser", FilterOperator.IsEqualTo, false),
                        new FilterDescriptor("SysRole_OwnerUserID", FilterOperator.IsEqualTo, -1)
                    }));
            // Unlike the role-permission query, this one compares RoleId, a field of the primary
            // object, without a prefix. It keeps rows whose role has IsOwnByUser false and whose
            // RoleId is not -2, and OwnerUserID is not among its fields.
            yield return new DataQueryDescriptor(UserRoleDataObjectName, UserRoleDataQueryName,
                new[]
                {
                    new DataObjectPropertyDescriptor(UserRoleDataObjectName, "Id"),
                    new DataObjectPropertyDescriptor(UserRoleDataObjectName, "UserId"),
                    new DataObjectPropertyDescriptor(UserRoleDataObjectName, "RoleId"),
                    new DataObjectPropertyDescriptor(RoleDataObjectName, "Name"),
                    new DataObjectPropertyDescriptor(RoleDataObjectName, "Description"),
                    new DataObjectPropertyDescriptor(RoleDataObjectName, "IsOwnByUser")
                },
                new FilterSetDescriptior(FilterCompositionLogicalOperator.And,
                    new[]
                    {
                        new FilterDescriptor("SysRole_IsOwnByUser", FilterOperator.IsEqualTo, false),
                        new FilterDescriptor("RoleId", FilterOperator.IsNotEqualTo, -2)
                    }));
        }

        #endregion

        #region Properties

        #region IUserManagementTemplate

        /// <summary>
        ///     Gets the name of the folder.
        /// </summary>
        public string FolderName => UserManagementContainerName;

        /// <summary>
        ///     Gets the display name of the folder.
        /// </summary>
        public string FolderDisplayName => UserManagementContainerDisplayName;

        #endregion

        #region IProjectStructureTemplate

        /// <summary>
        ///     Gets the descriptors.
        /// </summary>
        public IEnumerable<IDataQueryDescriptor> Queries { get; }

        #endregion

        /// <summary>
        /// Yields one wizard per editable data object; the screen actions below refer to these by
        /// wizard name. Though public and non-static, it reads no instance state.
        /// </summary>
        public IEnumerable<IWizardDescriptor> GetWizards()
        {
            yield return new WizardDescriptor(RoleDataObjectName, RoleWizardName,
                new[]
                {
                    new WizardPageDescriptor("System Role", new[]
                    {
                        new WizardDefaultControlDescriptor("Name"),
                        new WizardDefaultControlDescriptor("Description")
                    })
                });

            // The two link wizards set foreign keys through combo boxes drawn from the referenced
            // data object, passing Id and a display column. The permission combo shows CodeName,
            // which is not one of the query's SysPermission fields.
            yield return new WizardDescriptor(RolePermissionDataObjectName, RolePermissionWizardName,
                new[]
                {
                    new WizardPageDescriptor("Permission for Role", new[]
                    {
                        new WizardComboBoxControlDescriptor("RoleId", RoleDataObjectName, "Id", "Name", "Role"),
                        new WizardComboBoxControlDescriptor("PermissionId", PermissionDataObjectName, "Id", "CodeName", "Permission")
                    })
                });

            // Password is the only field given a plain text box and is also declared as the
            // wizard's one parameter. Description gets a four-line multiline control, and
            // IsEmailConfirmed carries the explicit caption "Email confirmed".
            yield return new WizardDescriptor(UserDataObjectName, UserWizardName,
                new[]
                {
                    new WizardPageDescriptor("System User", new IWizardControlDescriptor[]
                    {
                        new WizardDefaultControlDescriptor("AccountName"), new WizardDefaultControlDescriptor("DisplayName"), new WizardDefaultControlDescriptor("EMail"),
                        new WizardTextBoxControlDescriptor("Password"), new WizardDefaultControlDescriptor("FullAccess"), new WizardDefaultControlDescriptor("IsEmailConfirmed", "Email confirmed"),
                        new WizardDefaultControlDescriptor("IsDeactivated"), new WizardMultilineTextControlDescriptor("Description", 4)
                    })
                },
                new[] { new WizardParameterDescriptor("Password") });

            yield return new WizardDescriptor(UserRoleDataObjectName, UserRoleWizardName,
                new[]
                {
                    new WizardPageDescriptor("Role for User", new[]
                    {
                        new WizardComboBoxControlDescriptor("UserId", UserDataObjectName, "Id", "AccountName", "User"),
                        new WizardComboBoxControlDescriptor("RoleId", RoleDataObjectName, "Id", "Name", "Role")
                    })
                });
        }

        /// <summary>
        /// Yields two master-detail screens. Each pairs a block on a data object with a block on
        /// one of the queries above, linked by a relation descriptor naming Id and the link's
        /// foreign key column, RoleId or UserId.
        /// </summary>
        private static IEnumerable<IScreenDescriptor> GetScreens()
        {
            // The role block repeats the query's role filter with unprefixed names, IsOwnByUser
            // and OwnerUserID, because it reads SysRole directly. The detail create action passes
            // RoleId and Id, the relation's fields in reverse order, while edit and delete act on
            // the link row's Id.
            yield return new ScreenDescriptor(
                new ScreenBlockDescriptor(RoleDataObjectName,
                    new[]
                    {
                        new ScreenBlockPropertyDescriptor("Name"),
                        new ScreenBlockPropertyDescriptor("Description")
                    },
                    new IScreenBlockActionDescriptor[]
                    {
                        new ScreenBlockCreateActionDescriptor(RoleWizardName),
                        new ScreenBlockEditActionDescriptor(RoleWizardName, "Id"),
                        new ScreenBlockDeleteActionDescriptor(RoleDataObjectName, "Id")
                    },
                    new FilterSetDescriptior(FilterCompositionLogicalOperator.And,
                        new[]
                        {
                            new FilterDescriptor("IsOwnByUser", FilterOperator.IsEqualTo, false),
                            new FilterDescriptor("OwnerUserID", FilterOperator.IsEqualTo, -1)
                        })),
                new ScreenBlockDescriptor(RolePermissionDataQueryName,
                    new[]
                    {
                        new ScreenBlockPropertyDescriptor("SysPermission_DisplayName"),
                        new ScreenBlockPropertyDescriptor("SysPermission_Description")
                    },
                    new IScreenBlockActionDescriptor[]
                    {
                        new ScreenBlockCreateActionDescriptor(RolePermissionWizardName, "RoleId", "Id"),
                        new ScreenBlockEditActionDescriptor(RolePermissionWizardName, "Id"),
                        new ScreenBlockDeleteActionDescriptor(RolePermissionDataObjectName, "Id")
                    }), RolePermissionScreenName, RolePermissionScreenDisplayName, RolePermissionScreenTabName, new ScreenBlockRelationDescriptor("Id", "RoleId"));
            // No filter is given for the user block, while the detail block lists only rows that
            // pass the user-role query's filter.
            yield return new ScreenDescriptor(
                new ScreenBlockDescriptor(UserDataObjectName,
                    new[]
                    {
                        new ScreenBlockPropertyDescriptor("AccountName"),
                        new ScreenBlockPropertyDescriptor("DisplayName"), new ScreenBlockPropertyDescriptor("IsDeactivated"),
                        new ScreenBlockPropertyDescriptor("EMail"), new ScreenBlockPropertyDescriptor("FullAccess"),
                        new ScreenBlockPropertyDescriptor("DeactivationDate"), new ScreenBlockPropertyDescriptor("Description"),
                        new ScreenBlockPropertyDescriptor("CreateDate"), new ScreenBlockPropertyDescriptor("IsEmailConfirmed")
                    },
                    new IScreenBlockActionDescriptor[]
                    {
                        new ScreenBlockCreateActionDescriptor(UserWizardName),
                        new ScreenBlockEditActionDescriptor(UserWizardName, "Id"),
                        new ScreenBlockDeleteActionDescriptor(UserDataObjectName, "Id")
                    }),
                new ScreenBlockDescriptor(UserRoleDataQueryName,
                    new[]
                    {
                        new ScreenBlockPropertyDescriptor("SysRole_Name"),
                        new ScreenBlockPropertyDescriptor("SysRole_Description")
                    },
                    new IScreenBlockActionDescriptor[]
                    {
                        new ScreenBlockCreateActionDescriptor(UserRoleWizardName, "UserId", "Id"),
                        new ScreenBlockEditActionDescriptor(UserRoleWizardName, "Id"),
                        new ScreenBlockDeleteActionDescriptor(UserRoleDataObjectName, "Id")
                    }), UserRoleScreenName, UserRoleScreenDisplayName, UserRoleScreenTabName, new ScreenBlockRelationDescriptor("Id", "UserId"));
        }

        private static IEnumerable<IPermissionDescriptor> GetPermissions()
        {
            // The single permission carries its name and description and lists all five data
            // object names and both query names used by this template.
            yield return new PermissionDescriptor(UserManagementPermissionName,
                UserManagementPermissionDescription, PermissionDataObjectName, RoleDataObjectName,
                RolePermissionDataObjectName, UserDataObjectName, UserRoleDataObjectName, RolePermissionDataQueryName, UserRoleDataQueryName);
        }

        /// <summary>
        ///     Gets the wizards.
        /// </summary>
        public IEnumerable<IWizardDescriptor> Wizards { get; }

        /// <summary>
        /// Gets the screens.
        /// </summary>
        public IEnumerable<IScreenDescriptor> Screens { get; }

        /// <summary>
        /// Gets the permissions.
        /// </summary>
        public IEnumerable<IPermissionDescriptor> Permissions { get; }

        #endregion
    }
}
