/*
 * Emits one designer line that sets a multi-line editor's minimum size from its configured line
 * count.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls.Logics
{
    using System;
    using System.Text;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;

    internal sealed class MultiLineEditorLogics : CustomDataCodeConcrete<MultiLineEditor>
    {
        public MultiLineEditorLogics(MultiLineEditor control) :
            base(control) { }

        public override string GetDesignerInitializationStrings()
        {
            var properties = GetProperties();

            var result = new StringBuilder();

            // Each line counts as 25 units and at least one line is assumed. LineCount 4 gives
            // height 100, while 0 or a negative count gives 25; the width stays 100.
            var minSize = Math.Max(1, properties.LineCount) * 25;
            result.AppendLine($"this.{this.Control.Parent.Variable}.MinimumSize = new System.Drawing.Size(100, {minSize});");

            return result.ToString();
        }

        private MultiLineProperties GetProperties()
        {
            return (this.Control.Parent.ControlProperties as MultiLineProperties)
                ?? new MultiLineProperties();
        }
    }
}
