/*
 * Abstract base for the two split panel kinds; it adds nothing to the content container except
 * passing clone copies up.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using System;

namespace SolveLix.CodeCruiser.Data.Screens
{
    [Serializable]
    public abstract class SplitPanel : ScreenContentContainerItem
    {
        protected SplitPanel() { }

        protected SplitPanel( SplitPanel origin, ICloneContext context )
            : base( origin, context )
        {
        }
    }
}
