/*
 * Describes a screen made of a data block and a details block, along with its name, display name,
 * tab name and the relations between the two blocks. It creates a ScreenFactory bound to itself
 * after all of these are set.
 */
using SolveLix.CodeCruiser.Services;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenDescriptor : IScreenDescriptor
    {
        /// <summary>
        /// The relations come last as a params collection, so a screen without relations can leave
        /// them out and receives an empty sequence.
        /// </summary>
        public ScreenDescriptor(
            IScreenBlockDescriptor data,
            IScreenBlockDescriptor details,
            string name,
            string displayName,
            string tabName,
            params IEnumerable<IScreenBlockRelationDescriptor> blockRelations)
        {
            Data = data;
            Details = details;
            Name = name;
            DisplayName = displayName;
            TabName = tabName;
            BlockRelations = blockRelations;
            Factory = new ScreenFactory(this);
        }


        public IScreenBlockDescriptor Data { get; }

        public IScreenBlockDescriptor Details { get; }

        public string Name { get; }

        public string DisplayName { get; }

        public string TabName { get; }

        public IEnumerable<IScreenBlockRelationDescriptor> BlockRelations { get; }

        public IScreenFactory Factory { get; }
    }
}
