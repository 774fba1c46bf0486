using System.Linq;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Link;

namespace SolveLix.CodeCruiser.Data.Screens
{
    /// <summary>
    /// Keeps the record actions of screen regions consistent with the model: actions whose entity
    /// or wizard is gone are dropped, and key inputs are wired to their region.
    /// </summary>
    public static class ScreenCrudActionAuthoring
    {
        /// <summary>
        /// The key field of that name of the first region whose primary entity has one; null when
        /// no region has it.
        /// </summary>
        public static IInputMember ResolveEntityKeyInputMember(Screen screen, string name)
        {
            var field = screen.GetBlockRegions()
                .Select(r => r.ScreenBlock?.DataSource?.PrimaryEntity?.Key?.Fields.FirstOrDefault(f => f.Name == name))
                .FirstOrDefault(f => f != null);
            return field == null ? null : new PropertyInputMember(field, LinkType.EntityKey);
        }

        public static void RepairModuleScreens(Module module)
        {
            foreach (var screen in module.ScreenGroups.SelectMany(g => g.Screens).ToArray())
                RepairScreen(module, screen);
        }

        public static void RepairScreen(Module module, Screen screen)
        {
            foreach (var region in screen.GetBlockRegions().ToArray())
                RepairBlockRegion(module, region);
        }

        /// <summary>
        /// A region without a data source keeps no actions.
        /// </summary>
        public static void RepairBlockRegion(Module module, BlockRegion region)
        {
            if (region.ScreenBlock?.DataSource == null)
            {
                region.Actions.Clear();
                return;
            }

            var entities = module.GetAllEntities().ToHashSet();
            foreach (var action in region.Actions.Recursive().OfType<ActionBase>().ToArray())
            {
                var stale = action switch
                {
                    DeleteEntityAction delete => delete.Entity == null || !entities.Contains(delete.Entity),
                    ChangeStatusAction change => change.Entity == null || !entities.Contains(change.Entity),
                    WizardAction wizard => wizard.Wizard == null || !module.Wizards.Contains(wizard.Wizard),
                    _ => false
                };
                if (stale)
                    region.Actions.Remove(action);
            }

            WireBlockRegionCrudActionInputs(module, region);
        }

        /// <summary>
        /// Inputs of key fields that hold no value take the same-named field of the region.
        /// </summary>
        public static void WireBlockRegionCrudActionInputs(Module module, BlockRegion region)
        {
            foreach (var action in region.Actions.Recursive().OfType<ActionBase>())
            {
                action.RefreshInputs();
                foreach (var input in action.Inputs.Where(i => i.Member != null && i.Value.Type == InputValueType.DefaultValue))
                {
                    var field = region.GetFields().FirstOrDefault(f => f.Name == input.Member.Name);
                    if (field != null && input.Member.Type is LinkType.EntityKey or LinkType.Field)
                        input.Value = new RegionLinkInputValue(region, field);
                }
            }
        }
    }
}
