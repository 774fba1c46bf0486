/*
 * Describes a screen by name, display name and tab name, a data block and a details block
 * descriptor, and primary/foreign property pairs in BlockRelations.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IScreenDescriptor : IModelFactory<IScreenFactory>
    {
        IScreenBlockDescriptor Data { get; }
        IScreenBlockDescriptor Details { get; }
        string Name { get; }
        string DisplayName { get; }
        string TabName { get; }
        IEnumerable<IScreenBlockRelationDescriptor> BlockRelations { get; }
    }
}
