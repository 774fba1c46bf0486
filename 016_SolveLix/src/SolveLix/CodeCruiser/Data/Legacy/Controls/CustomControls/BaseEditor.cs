/*
 * Abstract base for custom designer editors: it keeps the owning designer control and exposes the
 * shared logic factory, read from ControlLogicsHelper on every access, which each editor uses to
 * produce its code.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls.Logics;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls
{
    public abstract class BaseEditor
    {
        protected BaseEditor(IDesignerControl parent)
        {
			Parent = parent;
        }

        public IDesignerControl Parent { get; private set; }

        public IControlLogics Logics { get { return ControlLogicsHelper.ControlLogics; } }
    }
}
