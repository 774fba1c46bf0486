/*
 * Base for permission options offered in editors. Each option wraps a Permission model, and
 * equality is defined by that model, so separate wrapper objects around the same model match.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Common.Security {
	public abstract class PermissionItem : IPermissionItem, IEquatable<PermissionItem> {
		protected PermissionItem(Permission model) {
			Model = model;
		}

		public Permission Model { get; }

		public abstract string IconName {
			get;
		}

		public abstract string Name {
			get;
		}

		public bool Equals(PermissionItem other) {
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;
			return Equals(Model, other.Model);
		}

		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// This overload also requires the same runtime type, while the typed Equals above
			// compares only the models.
			return obj.GetType() == GetType() && Equals((PermissionItem)obj);
		}

		public override int GetHashCode() {
			return Model != null ? Model.GetHashCode() : 0;
		}
	}
}
