/*
 * A screen item whose children are tabs. It exposes them to JSON as a tab list and gives a name to
 * any tab that is added without a caption.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.Common;
using SolveLix.Data.Contracts.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Screens
{
    [Serializable]
    public sealed class TabLayout : ScreenItem
    {
        /// <summary>
        /// Begins with two tabs that have no captions set.
        /// </summary>
        public static ScreenItem CreateDefaultConfiguration()
        {
            return new TabLayout
            {
                Tabs = new List<Tab>
                        {
                            new Tab(),
                            new Tab()
                        }
            };
        }

        public TabLayout() { }

        private TabLayout( TabLayout origin, ICloneContext context )
            : base( origin, context )
        {
        }

        /// <summary>
        /// A serialized view over Children. Reading casts each child to Tab and returns a new list,
        /// so edits to that list never reach Children. Writing appends to any existing children
        /// instead of replacing them.
        /// </summary>
        [JsonPropertyOrder( 30 )]
        [JsonPropertyName( "tabs" )]
        [ListAsObjectJsonConverter( typeof( Tab ) )]
        [JsonIgnore( Condition = JsonIgnoreCondition.Never )]
        [JsonInclude]
        internal List<Tab> Tabs
        {
            get
            {
                return Children.Cast<Tab>().ToList();
            }
            set
            {
                Children.AddRange( value );
            }
        }

        [JsonIgnore]
        public override ScreenItemType Type
        {
            get { return ScreenItemType.TabLayout; }
        }

        protected override bool BeforeAddChild( IScreenItem item )
        {
            // The direct cast means any child that is not a Tab throws here.
            var tab = (Tab)item;

            if( string.IsNullOrEmpty( tab.Caption ) ) {
                // A caption that is empty or null is built from the "Tab " prefix and the captions
                // the existing tabs already use.
                tab.Caption = Children
                                .OfType<Tab>()
                                .Select( o => o.Caption )
                                .GenerateUniqueName( "Tab ", false, null );
            }

            // Always returns true, so no child is refused at this point.
            return true;
        }

        public override IScreenItem Clone( ICloneContext cloneContext )
        {
            return new TabLayout( this, cloneContext );
        }
    }
}
