/*
 * Base class for BuilderLease, an OData client entity keyed by a Guid. It holds nullable
 * acquisition and expiration times, a nullable holder id and a row-version byte array. The factory
 * sets only Id. The copy constructor copies all four fields for Clone in the sealed subclass, and
 * every setter writes through the inherited SetMemberAndMarkChanged.
 */
using System;
using System.ComponentModel.DataAnnotations;

using System.Diagnostics;
using Microsoft.OData.Client;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// DebuggerDisplay shows "BuilderLease" followed by the Guid. Key("Id") makes the Guid the
    /// OData entity key.
    /// </summary>
    [DebuggerDisplay("BuilderLease {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Serializable]
    [Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindBuilderLease : ClassicDataObject<Guid, BuilderLease>
    {
        /// <summary>
        /// Only the key is set; both times, HolderId and RowVersion start as null.
        /// </summary>
        public static BuilderLease CreateBuilderLease(Guid id)
        {
            var value = new BuilderLease();
            value.Id = id;

            return value;
        }

        /// <summary>
        /// Nullable, so null means no acquisition time has been set.
        /// </summary>
        private DateTimeOffset? _acquisitionTime;
        /// <summary>
        /// Null when no expiration time has been set. No code here checks it against
        /// _acquisitionTime.
        /// </summary>
        private DateTimeOffset? _expirationTime;
        /// <summary>
        /// Nullable Guid; null means no holder is recorded.
        /// </summary>
        private Guid? _holderId;
        /// <summary>
        /// Stays null on a fresh lease and is set only through RowVersion.
        /// </summary>
        private byte[] _rowVersion;

        // Constructors
        protected CodeBehindBuilderLease()
        {
        }

        /// <summary>
        /// The base copies its state from origin first, then the four fields are copied in
        /// declaration order.
        /// </summary>
        protected CodeBehindBuilderLease(BuilderLease origin) : base(origin)
        {
            _acquisitionTime = origin._acquisitionTime;
            _expirationTime = origin._expirationTime;
            _holderId = origin._holderId;
            // Copies the array reference, so the clone and origin share one byte array until
            // either is assigned a new one.
            _rowVersion = origin._rowVersion;
        }

        // Properties
        [Display(ResourceType = typeof(ObjectResources), Name = "BuilderLease_AcquisitionTime")]
        public virtual DateTimeOffset? AcquisitionTime
        {
            [DebuggerStepThrough]
            get
            {
                return _acquisitionTime;
            }
            [DebuggerStepThrough]
            set
            {
                 // A tracked write: it uses the inherited SetMemberAndMarkChanged instead of
                 // assigning the field directly.
                 SetMemberAndMarkChanged(ref _acquisitionTime, value);
            }
        }

        [Display(ResourceType = typeof(ObjectResources), Name = "BuilderLease_ExpirationTime")]
        public virtual DateTimeOffset? ExpirationTime
        {
            [DebuggerStepThrough]
            get
            {
                return _expirationTime;
            }
            [DebuggerStepThrough]
            set
            {
                 // Written through the same tracked path as the other lease fields.
                 SetMemberAndMarkChanged(ref _expirationTime, value);
            }
        }

        [Display(ResourceType = typeof(ObjectResources), Name = "BuilderLease_HolderId")]
        public virtual Guid? HolderId
        {
            [DebuggerStepThrough]
            get
            {
                return _holderId;
            }
            [DebuggerStepThrough]
            set
            {
                 // The same tracked write as the other setters, applied to the nullable Guid.
                 SetMemberAndMarkChanged(ref _holderId, value);
            }
        }

        [Display(ResourceType = typeof(ObjectResources), Name = "BuilderLease_RowVersion")]
        public virtual byte[] RowVersion
        {
            [DebuggerStepThrough]
            get
            {
                return _rowVersion;
            }
            [DebuggerStepThrough]
            set
            {
                 // Replacing the array goes through change tracking, but changing bytes inside the
                 // existing array skips this setter.
                 SetMemberAndMarkChanged(ref _rowVersion, value);
            }
        }

    }
}
