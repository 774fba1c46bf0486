using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Resources;

namespace SolveLix.CodeCruiser.Data.Contracts.Resources
{
    /// <summary>
    /// Link to an image pack: the images of one icon in several sizes ("Save16.png", "Save32.png")
    /// or one SVG, named by their common base ("Save"). Default links no image.
    /// </summary>
    [Serializable, JsonConverter(typeof(ResImagePackLinkConverter))]
    public sealed class ResImagePackLink : IEquatable<ResImagePackLink>
    {
        public static readonly ResImagePackLink Default = new ResImagePackLink(null);

        public ResImagePackLink(string nameBase)
        {
            NameBase = nameBase;
        }

        public string NameBase { get; }

        public string DisplayName => NameBase;

        public bool Equals(ResImagePackLink other) => other is not null && string.Equals(NameBase ?? string.Empty, other.NameBase ?? string.Empty, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => Equals(obj as ResImagePackLink);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(NameBase ?? string.Empty);

        public static bool operator ==(ResImagePackLink left, ResImagePackLink right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(ResImagePackLink left, ResImagePackLink right) => !(left == right);

        public override string ToString() => NameBase;
    }
}
