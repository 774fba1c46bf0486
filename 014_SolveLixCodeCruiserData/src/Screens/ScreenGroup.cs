/*
 * Groups screens under a title, description and color, and drives the JSON hooks of its screens:
 * each hook is passed on to every screen with the same Module context. The serialized screen list
 * and the public Screens list share one backing list, so screens added through either view land in
 * the same collection.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Screens
{
    /// <summary>
    /// Named group of screens (a menu section of the generated application).
    /// </summary>
    [Serializable]
    public sealed class ScreenGroup : BaseTreeItemModel, IDisplayedObject, ICustomJsonSerializable<Module>
    {
        private string _displayName;
        private byte[] _color;
        private List<Screen> _screens;
        [NonSerialized]
        private AdvList<Screen> _screensList;

        [JsonPropertyName("title")]
        [JsonInclude]
        internal string DisplayNameForSerialization
        {
            get => _displayName;
            set => _displayName = value;
        }

        [JsonIgnore]
        public string DisplayName
        {
            // Falls back to Name when the stored title is blank; the fallback is never written,
            // because JSON reads the raw field.
            get => string.IsNullOrWhiteSpace(_displayName) ? Name : _displayName;
            set => _displayName = value;
        }

        [JsonPropertyName("desc")]
        public string Description { get; set; }

        [ByteColorJsonConverter]
        public byte[] Color
        {
            // A group without a color gets a fixed three-byte default on first read; it is then
            // stored, so later reads return the same array.
            get => _color ??= [100, 149, 237];
            set => _color = value;
        }

        [JsonPropertyName("screens")]
        [JsonPropertyOrder(30)]
        [JsonInclude]
        [ListAsObjectJsonConverter(typeof(Screen))]
        internal List<Screen> ScreensForSerialization
        {
            // Always writes a list, even an empty one; reading appends to Screens rather than
            // replacing it.
            get => _screens ??= [];
            set => Screens.AddRange(value);
        }

        /// <summary>
        /// Built once over the same backing list that the serializer uses.
        /// </summary>
        [JsonIgnore]
        public AdvList<Screen> Screens => _screensList ??= new AdvList<Screen>(_screens ??= []);

        string IDisplayedObject.GetDefaultDisplayName() => Name;

        /// <summary>
        /// A copy for the tree's copy and paste: the group's settings and its screens, cloned in one
        /// context so links between the screens point at the copies.
        /// </summary>
        public ScreenGroup Clone()
        {
            var context = new CloneContext();
            // The color array is copied, so recoloring the clone leaves the original's bytes
            // alone; a null color stays null until first read.
            var clone = new ScreenGroup { Name = Name, _displayName = _displayName, Description = Description, _color = (byte[])_color?.Clone() };
            foreach (var screen in Screens)
                clone.Screens.Add((Screen)screen.Clone(context));
            return clone;
        }

        void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
        {
            foreach (ICustomJsonSerializable<Module> screen in Screens)
                screen.BeforeJsonSerialization(context);
        }

        void ICustomJsonSerializable<Module>.AfterJsonDeserialization(Module context, JsonSerializerOptions options)
        {
            foreach (ICustomJsonSerializable<Module> screen in Screens)
                screen.AfterJsonDeserialization(context, options);
        }

        void ICustomJsonSerializable<Module>.CleanUp()
        {
            foreach (ICustomJsonSerializable<Module> screen in Screens)
                screen.CleanUp();
        }
    }
}
