/*
 * Describes a parameter passed to a screen, as a typed item whose link type is always
 * ScreenParameter. It can be identified either by its internal numeric index or by its name. The
 * index is kept out of JSON and is not copied by the copy constructor, so both Clone overloads
 * give a parameter whose index is 0 until it is set again.
 */
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Text.Json.Serialization;

using ScreenParameterContract =
    SolveLix.CodeCruiser.Data.Contracts.Screens.IScreenParameter;

/// <summary>
/// Represents a parameter that is passed to the screen.
/// </summary>
namespace SolveLix.CodeCruiser.Data.Screens {
    [Serializable]
    public sealed class ScreenParameter :
        TypedBase,
        ScreenParameterContract
    {
        /// <summary>
        /// The index has [JsonIgnore] on its property, so it is never saved and loading leaves it
        /// at 0.
        /// </summary>
        private int _uniqueIndex;

        public ScreenParameter() {
        }
        
        /// <summary>
        /// Only the base state is copied here; _uniqueIndex keeps its default of 0.
        /// </summary>
        private ScreenParameter(ScreenParameter origin) : base(origin) {
        }
        
        /// <summary>
        /// Gets the link type of this parameter.
        /// </summary>
        [JsonIgnore] 
        public override LinkType Type => LinkType.ScreenParameter;

        /// <summary>
        /// Gets the unique index of this parameter.
        /// </summary>
        [JsonIgnore]
        internal int UniqueIndex {
            get => _uniqueIndex;
            set => _uniqueIndex = value;
        }

        /// <summary>
        /// UniqueIndx gives the number as text, so an index of 3 gives "3". UniqueName gives Name.
        /// Any other value throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetUniqueIndex(UniqueIndexType type) {
            return type switch {
                UniqueIndexType.UniqueIndx => UniqueIndex.ToString(),
                UniqueIndexType.UniqueName => Name,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
        }

        /// <summary>
        /// The clone context is not used, so this overload gives the same result as the
        /// parameterless Clone.
        /// </summary>
        public ScreenParameterContract Clone(ICloneContext context) {
            return new ScreenParameter(this);
        }

        public new ScreenParameter Clone() {
            return new ScreenParameter(this);
        }
    }
}
