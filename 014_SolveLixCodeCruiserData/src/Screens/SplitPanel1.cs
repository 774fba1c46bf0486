/*
 * A split panel that reports its fixed item kind and clones itself through a private copy
 * constructor, leaving the copying of contents to the base chain.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Screens
{
    [Serializable]
    public sealed class SplitPanel1 : SplitPanel
    {
        public SplitPanel1() { }

        private SplitPanel1( SplitPanel1 origin, ICloneContext context )
            : base( origin, context )
        {
        }

        /// <summary>
        /// The kind comes from the class itself, so it is left out of JSON.
        /// </summary>
        [JsonIgnore]
        public override ScreenItemType Type
        {
            get { return ScreenItemType.SplitPanel1; }
        }

        public override IScreenItem Clone( ICloneContext cloneContext )
        {
            return new SplitPanel1( this, cloneContext );
        }
    }
}
