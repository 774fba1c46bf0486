/*
 * Event data pairing an object's previous instance with its new one; both are untyped and fixed
 * once constructed.
 */
using System;

namespace BusinessFramework.Client.Contracts.Screens.DataBlocks
{
    public sealed class ObjectUpdatedEventArgs : EventArgs
    {
        public ObjectUpdatedEventArgs(object oldObj, object newObj)
        {
            OldObj = oldObj;
            NewObj = newObj;
        }

        public object OldObj { get; private set; }

        public object NewObj { get; private set; }
    }
}
