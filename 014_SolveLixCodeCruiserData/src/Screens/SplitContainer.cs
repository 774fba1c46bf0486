/*
 * Describes a two-pane container whose only children are its two panels. The public constructor
 * adds them in order, so Panel1 sits at index 0 and Panel2 at index 1. The panel getters find a
 * panel by its type, the setters write by index, and the clone constructor copies the layout
 * settings.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Screens
{
    public enum SplitContainerOrientation
    {
        /// <summary>
        /// Zero is the default, so a new container is vertical.
        /// </summary>
        Vertical = 0,
        Horizontal
    }

    public enum SplitContainerPanel
    {
        /// <summary>
        /// Zero is the default, so FixedPanel and CollapsingPanel start as None.
        /// </summary>
        None = 0,
        Panel1,
        Panel2
    }

    /// <summary>
    /// Two panels side by side or one above the other; the panels are its only children.
    /// </summary>
    [Serializable]
    public sealed class SplitContainer : ScreenItem
    {
        public SplitContainer()
        {
            Children.Add(new SplitPanel1());
            Children.Add(new SplitPanel2());
        }

        private SplitContainer(SplitContainer origin, ICloneContext context) : base(origin, context)
        {
            Orientation = origin.Orientation;
            FixedPanel = origin.FixedPanel;
            CollapsingPanel = origin.CollapsingPanel;
            PanelsRatio = origin.PanelsRatio;
            IsCollapsed = origin.IsCollapsed;
        }

        /// <summary>
        /// The type is fixed for the class, so this property is not serialized.
        /// </summary>
        [JsonIgnore]
        public override ScreenItemType Type => ScreenItemType.SplitContainer;

        public SplitContainerOrientation Orientation { get; set; }

        public SplitContainerPanel FixedPanel { get; set; }

        public SplitContainerPanel CollapsingPanel { get; set; }

        /// <summary>
        /// Share of the first panel, 0 to 1.
        /// </summary>
        public double PanelsRatio { get; set; } = 0.5;

        public bool IsCollapsed { get; set; }

        [JsonPropertyName("panel1")]
        [JsonPropertyOrder(30)]
        public SplitPanel1 Panel1
        {
            get => Children.OfType<SplitPanel1>().First();
            // Replaces index 0, which the constructor fills with the first panel, while the getter
            // looks for the first SplitPanel1 wherever it sits.
            set => Children[0] = value;
        }

        [JsonPropertyName("panel2")]
        [JsonPropertyOrder(30)]
        public SplitPanel2 Panel2
        {
            get => Children.OfType<SplitPanel2>().First();
            set => Children[1] = value;
        }

        public override IScreenItem Clone(ICloneContext cloneContext) => new SplitContainer(this, cloneContext);
    }
}
