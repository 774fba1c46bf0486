/*
 * Gives data objects a single Id as their key. An object counts as new while Id holds
 * default(TId), MarkNew resets it, and equality and hashing follow the Id. The copy constructor
 * carries the Id over, and the two query hooks pass the source through unchanged unless
 * overridden.
 */
using System;
using System.Diagnostics;
using System.Linq;
using BusinessFramework.Contracts.DataObjects;

namespace BusinessFramework.Client.Contracts.DataObjects {
    [Serializable]
    public abstract class ClassicDataObject<TId, T> : AbstractDataObject<TId, T>, IClassicDataObject<TId> where T : ClassicDataObject<TId, T> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TId _id;

        protected ClassicDataObject() {
        }

        protected ClassicDataObject(T origin) : base(origin) {
            Id = origin.Id;
        }

        public TId Id {
            [DebuggerStepThrough] 
            get { return _id; }
            set { _id = value; }
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(this, obj)) {
                return true;
            }

            var other = obj as T;

            if (other == null) {
                return false;
            }

            if (GetType() != obj.GetType()) {
                return false;
            }

            if (IsNew() || other.IsNew()) {
                return false;
            }

            return Id.Equals(other.Id);
        }

        public override int GetHashCode() {
            return Id == null ? 0 : Id.GetHashCode();
        }

        public object GetId() {
            return Id;
        }

        public override bool IsNew() {
            // With an int Id, 0 means new, and with a reference type null means new; Id = 42 is
            // not new.
            return Equals(Id, default(TId));
        }

        public override void MarkNew() {
            Id = default;
        }

        public override TId GetKey() {
            return Id;
        }

        /// <summary>
        /// The default hooks apply no filter; subclasses override them to narrow the source.
        /// </summary>
        public virtual IQueryable<T> ApplyPrecedingFilter(IQueryable<T> source, string column, bool ascending, bool sequential) {
            return source;
        }

        public virtual IQueryable<T> ApplySucceedingFilter(IQueryable<T> source, string column, bool ascending, bool sequential) {
            return source;
        }
    }
}
