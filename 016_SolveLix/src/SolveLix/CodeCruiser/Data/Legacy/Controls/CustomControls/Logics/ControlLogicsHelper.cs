/*
 * Lazily builds and caches one process-wide IControlLogics whose factories create the
 * editor-specific logic objects. The first read of ControlLogics fills the static field with a
 * ControlLogicsSet of lambdas. Later reads return that cached set, and nothing here resets it.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls.Logics
{
    using SolveLix.CodeCruiser.Data.Legacy.Controls;

    public static class ControlLogicsHelper
    {
        /// <summary>
        /// Starts null and is assigned on the first access of ControlLogics.
        /// </summary>
        private static IControlLogics _controlLogics;

        public static IControlLogics ControlLogics
        {
            get
            {
                // In a multithreaded environment, accessing _controlLogics may return
                // null if another thread has changed _controlLogics after the check
                // to see that the object was not null.
                var controlLogics = _controlLogics;
                if (controlLogics == null)
                {
                    // Each lambda defers construction, so a logic object is created only when its
                    // factory is invoked with a control, plus a type manager for the combo box and
                    // numeric kinds.
                    controlLogics = new
                        ControlLogicsSet
                        {
                            ComboboxLogics = (c, manager) => new ComboBoxLogics(c, manager),
                            DateTimeEditorLogics = c => new DateTimeEditorLogics(c),
                            NumericEditorLogics = (c, manager) => new NumericEditorLogics(c, manager),
                            CurrencyLogics = c => new CurrencyEditorLogics(c),
                            FileUploaderLogics = c => new FileUploaderLogics(c),
                            LinkLabelLogics = c => new LinkLabelLogics(c),
                            MultiLineLogics = c => new MultiLineEditorLogics(c)
                        };
                    _controlLogics = controlLogics;
                }

                return controlLogics;
            }
        }
    }
}
