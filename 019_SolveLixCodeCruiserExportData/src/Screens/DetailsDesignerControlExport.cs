/*
 * Describes one control in an exported details-designer tree: its binding, template, layout data
 * and nested child controls.
 */
namespace SolveLix.CodeCruiser.Export.Data.Screens
{
    using System;
    using SolveLix.Common.Data;
    using SolveLix.Data.Contracts;

    public sealed class DetailsDesignerControlExport
    {
        public bool IsLabel { get; set; }

        public string Variable { get; set; }

        public string Binding { get; set; }

        public Guid ControlTemplateId { get; set; }

        public GridAppearance Grid { get; set; }

        public DockingData Dock { get; set; }

        public ThicknessData Margin { get; set; }

        public ThicknessData Padding { get; set; }

        public DetailsDesignerControlExport[] Children { get; set; }

        /// <summary>
        /// A control with at least one child counts as a panel. Null or empty Children does not.
        /// </summary>
        public bool IsPanel => Children != null && Children.Length != 0;
    }
}
