/*
 * Kinds of input value; each member carries a Display name, and RegionLink is displayed as Block.
 */
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    public enum InputValueType
    {
        [Display(Name = "Default Value")]
        DefaultValue,
        [Display(Name = "Constant")]
        Constant,
        [Display(Name = "Block")]
        RegionLink,
        [Display(Name = "Context")]
        ContextLink
    }
}
