/*
 * Defines a tab: a screen container item with a caption and the item type Tab. Cloning copies the
 * caption itself and passes the context to the base, which copies the rest.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using System;
using System.Text.Json.Serialization;

using IScreenItemContract = SolveLix.CodeCruiser.Data.Contracts.Screens.IScreenItem;

namespace SolveLix.CodeCruiser.Data.Screens {
    [Serializable]
    public sealed class Tab : ScreenContentContainerItem {
        private string _caption;

        [JsonConstructor]
        public Tab() {
        }
        
        private Tab(Tab origin, ICloneContext context) : base(origin, context) {
            _caption = origin._caption;
        }
        
        [JsonIgnore]
        public override ScreenItemType Type => ScreenItemType.Tab;

        public string Caption {
            get => _caption;
            set => _caption = value;
        }

        public override IScreenItemContract Clone(ICloneContext cloneContext) {
            return new Tab(this, cloneContext);
        }
    }
}
