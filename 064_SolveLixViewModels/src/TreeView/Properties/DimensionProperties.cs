/*
 * Wraps a Dimension for editing and raises change notices for the wrapped object's derived values
 * too.
 */
using System.ComponentModel;
using SolveLix.Common.Data;

namespace SolveLix.ViewModels.TreeView.Properties
{
    /// <summary>
    /// Editable grid column width or row height over a <see cref="SolveLix.Common.Data.Dimension"/>.
    /// </summary>
    public sealed class DimensionProperties : NotifyObject
    {
        public DimensionProperties() : this(new Dimension())
        {
        }

        public DimensionProperties(Dimension dimension)
        {
            Dimension = dimension;
        }

        [Browsable(false)]
        public Dimension Dimension { get; }

        public double? Value
        {
            get => Dimension.Value;
            set
            {
                Dimension.Value = value;
                // AutoSize is read from Dimension rather than stored, so a Value change also
                // announces it and Dimension for bindings that read them.
                OnPropertiesChanged(nameof(Value), nameof(AutoSize), nameof(Dimension));
            }
        }

        public DimensionUnit Unit
        {
            get => Dimension.Unit;
            set
            {
                Dimension.Unit = value;
                // A Unit change leaves AutoSize out of the notices, unlike a Value change.
                OnPropertiesChanged(nameof(Unit), nameof(Dimension));
            }
        }

        [Browsable(false)]
        public bool AutoSize => Dimension.AutoSize;
    }
}
