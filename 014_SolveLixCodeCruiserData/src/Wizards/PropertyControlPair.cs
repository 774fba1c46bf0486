using System;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    /// <summary>
    /// Control of a wizard step in binary projects older than 2.0.0.1; read only to be moved
    /// into a <see cref="PropertyControl"/>.
    /// </summary>
    [Serializable]
    public sealed class PropertyControlPair
    {
        public BindingMember Member { get; set; }

        public string DisplayName { get; set; }

        public LabelPosition LabelPosition { get; set; }

        public bool IsReadOnly { get; set; }

        public Guid ControlGuid { get; set; }

        public ControlProperties Properties { get; set; }
    }
}
