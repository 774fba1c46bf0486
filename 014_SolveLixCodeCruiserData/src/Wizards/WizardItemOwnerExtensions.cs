using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    public static class WizardItemOwnerExtensions
    {
        /// <summary>
        /// Pages of the owner and of its page groups at any depth, in item order.
        /// </summary>
        public static IEnumerable<WizardPage> GetAllPages(this WizardItemOwner owner)
        {
            foreach (var item in owner.Items)
            {
                if (item is WizardPage page)
                    yield return page;
                else if (item is WizardPagesGroup group)
                    foreach (var groupPage in group.GetAllPages())
                        yield return groupPage;
            }
        }
    }
}
