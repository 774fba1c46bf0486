/*
 * Builds screen block actions: Create returns an action item for a block region, resolving
 * entities and wizards by string key through the callbacks it is given.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IScreenBlockActionFactory
    {
        IActionItem Create(BlockRegion blockRegion, Func<string, IEntity> entityProvider, Func<string, Wizard> wizardProvider);
        /// <summary>
        /// Returns no value but hands back an input member and an input value through out
        /// parameters, which C# requires it to assign; the data and details regions each get their
        /// own field-lookup callback.
        /// </summary>
        void CreateWizardDefaults(BlockRegion dataBlockRegion, BlockRegion detailsBlockRegion, Func<string, IEntityField> dataEntityFieldProvider, Func<string, IEntityField> detailsEntityFieldProvider, out IInputMember member, out IInputValue value);
    }
}
