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
    public sealed class SplitPanel2 : SplitPanel
    {
        public SplitPanel2() { }

        private SplitPanel2( SplitPanel2 origin, ICloneContext context )
            : base( origin, context )
        {
        }

        /// <summary>
        /// The kind comes from the class itself, so it is left out of JSON.
        /// </summary>
        [JsonIgnore]
        public override ScreenItemType Type
        {
            get { return ScreenItemType.SplitPanel2; }
        }

        public override IScreenItem Clone( ICloneContext cloneContext )
        {
            return new SplitPanel2( this, cloneContext );
        }
    }
}
