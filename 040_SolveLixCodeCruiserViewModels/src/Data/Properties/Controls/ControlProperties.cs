using SolveLix.CodeCruiser.Data.Controls;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Controls;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Controls
{
    /// <summary>
    /// Panel of a control (name only).
    /// </summary>
    public sealed class ControlProperties : BaseProperties<Control, ControlViewModel>
    {
    }
}
