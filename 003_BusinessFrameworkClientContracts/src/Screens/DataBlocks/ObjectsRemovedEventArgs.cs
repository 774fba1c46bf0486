/*
 * Event data for removed objects; params lets callers pass one object, several, or an existing
 * array, which is stored as is.
 */
using System;

namespace BusinessFramework.Client.Contracts.Screens.DataBlocks
{
    public sealed class ObjectsRemovedEventArgs : EventArgs
    {
        public ObjectsRemovedEventArgs(params object[] objects)
        {
            Objects = objects;
        }

        public object[] Objects { get; private set; }
    }
}
