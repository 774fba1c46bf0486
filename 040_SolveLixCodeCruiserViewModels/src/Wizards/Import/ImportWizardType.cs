/*
 * Lists the two import wizard kinds; PoweredByAI carries the Description "PoweredAI", not its
 * member name.
 */
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import
{
    public enum ImportWizardType
    {
        [Description("Classic")]
        Classic = 0,

        [Description("PoweredAI")]
        PoweredByAI = 1,
    }
}
