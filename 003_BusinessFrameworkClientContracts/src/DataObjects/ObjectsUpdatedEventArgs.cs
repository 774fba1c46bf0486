/*
 * Carries the ids of updated objects, each with its UpdateStatus, to event handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BusinessFramework.Client.Contracts.DataObjects {
    public class ObjectsUpdatedEventArgs : EventArgs {
        [DebuggerStepThrough]
        public ObjectsUpdatedEventArgs(IDictionary<object, UpdateStatus> updatedObjectIds) {
            if (updatedObjectIds == null) {
                throw new ArgumentNullException(nameof(updatedObjectIds));
            }

            // The dictionary is copied, so later changes by the sender do not show in the event;
            // the constructor sets CollectionReloaded to false.
            UpdatedObjectIds = new Dictionary<object, UpdateStatus>(updatedObjectIds);
            CollectionReloaded = false;
        }

        public IDictionary<object, UpdateStatus> UpdatedObjectIds { get; private set; }

        public bool CollectionReloaded { get; private set; }
    }
}
