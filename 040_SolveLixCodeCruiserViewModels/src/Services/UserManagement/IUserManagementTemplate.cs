/*
 * Describes a user management template: a folder name and display name plus query, wizard, screen
 * and permission descriptors, all four of which carry their own factory through IModelFactory.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IUserManagementTemplate
    {
        string FolderName { get; }
        string FolderDisplayName { get; }
        IEnumerable<IDataQueryDescriptor> Queries { get; }
        IEnumerable<IWizardDescriptor> Wizards { get; }        
        IEnumerable<IScreenDescriptor> Screens { get; }
        IEnumerable<IPermissionDescriptor> Permissions { get; }
    }
}
