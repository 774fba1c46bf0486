using System;
using System.Windows.Data;

namespace SolveLix.ViewModels.EditorAttributes
{
    /// <summary>
    /// Describes how a code editor binds. Equality and hashing cover every setting declared here
    /// plus the base comparison.
    /// </summary>
    public abstract class GUICodeEditorAttribute : GUIEditorAttribute, IEquatable<GUICodeEditorAttribute>
    {
        public virtual bool AlwaysCoverByPanel => false;

        /// <summary>
        /// Gets or sets the binding path of readonly property that determines the value <see cref="System.Windows.UIElement.IsEnabled"/> property.
        /// </summary>
        public string IsEnabledBinding { get; set; }

        public bool HasIsEnabledBinding
        {
            // An empty path counts as no binding.
            get { return !string.IsNullOrEmpty(IsEnabledBinding); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to invert the value acquired from the <see cref="IsEnabledBinding"/> before assigning to IsEnabled.
        /// </summary>
        /// <value><c>true</c> to invert; otherwise, <c>false</c>.</value>
        public bool InvertIsEnabled { get; set; }

        public BindingMode Mode { get; set; } = BindingMode.Default;

        public UpdateSourceTrigger UpdateSourceTrigger { get; set; }

        public string Converter { get; set; }

        public bool HasCustomizationForValueBinding
        {
            // True when any value-binding setting differs from the WPF defaults. Style and the
            // IsEnabled settings don't count.
            get { return UpdateSourceTrigger != UpdateSourceTrigger.Default || Mode != BindingMode.Default || !string.IsNullOrEmpty(Converter); }
        }

        public string Style { get; set; }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(GUICodeEditorAttribute other)
        {
            if (other == null)
                return false;

            // The string comparisons are ordinal and case-sensitive, and two nulls are equal.
            return ReferenceEquals(this, other) || 
                (base.Equals(other) &&
                string.Equals(IsEnabledBinding, other.IsEnabledBinding) &&
                InvertIsEnabled == other.InvertIsEnabled &&
                Mode == other.Mode &&
                UpdateSourceTrigger == other.UpdateSourceTrigger &&
                string.Equals(Converter, other.Converter) &&
                string.Equals(Style, other.Style));
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so two different subclasses with identical
            // settings are unequal.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((GUICodeEditorAttribute) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash multiply may overflow and wrap on purpose. Every setting is mutable, so
            // changing one after the instance is used as a hash key changes its hash.
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (IsEnabledBinding != null ? IsEnabledBinding.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (InvertIsEnabled ? 1 : 0);
                hashCode = (hashCode * 397) ^ Mode.GetHashCode();
                hashCode = (hashCode * 397) ^ UpdateSourceTrigger.GetHashCode();
                hashCode = (hashCode * 397) ^ (Converter != null ? Converter.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Style != null ? Style.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
