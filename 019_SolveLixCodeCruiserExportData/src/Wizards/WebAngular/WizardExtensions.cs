using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular
{
    internal static class WizardExtensions
    {
        /// <summary>
        /// Items of the owner and of its page groups at any depth, each group before its items.
        /// </summary>
        public static IEnumerable<IWizardItem> GetAllItems(WizardItemOwner owner)
        {
            foreach (var item in owner.Items)
            {
                yield return item;
                if (item is WizardPagesGroup group)
                    foreach (var groupItem in GetAllItems(group))
                        yield return groupItem;
            }
        }

        public static IEnumerable<WizardPage> GetAllPages(WizardItemOwner owner) => owner.GetAllPages();
    }
}
