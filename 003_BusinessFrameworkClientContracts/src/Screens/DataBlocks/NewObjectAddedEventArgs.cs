/*
 * Event data carrying one newly added object, untyped and read-only after construction.
 */
using System;

namespace BusinessFramework.Client.Contracts.Screens.DataBlocks
{
    public sealed class NewObjectAddedEventArgs : EventArgs
    {
        public NewObjectAddedEventArgs(object newObject)
        {
            NewObject = newObject;
        }

        public object NewObject { get; private set; }
    }
}
