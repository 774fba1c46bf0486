// Stand-in for SettingsProviderNet (not served on NuGet): a settings class's public read/write
// properties are its values, stored as one JSON object per class; a value that was never stored
// (or can no longer be read) takes the property's [DefaultValue], else the class's own initial value.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace SettingsProviderNet
{
    /// <summary>
    /// Keeps the stored values of each settings class under a key (the class name).
    /// </summary>
    public interface ISettingsStorage
    {
        /// <summary>Returns the values stored under key, or null when nothing was stored.</summary>
        JsonObject Load(string key);

        void Save(string key, JsonObject values);
    }

    /// <summary>
    /// A storage that keeps each key as the JSON text file "key.settings"; subclasses say where the
    /// files are.
    /// </summary>
    public abstract class JsonSettingsStoreBase : ISettingsStorage
    {
        public JsonObject Load(string key)
        {
            var text = ReadTextFile(key + ".settings");
            return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text) as JsonObject;
        }

        public void Save(string key, JsonObject values)
        {
            WriteTextFile(key + ".settings", values.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>Returns the file's text, or null when there is no such file.</summary>
        protected abstract string ReadTextFile(string filename);

        protected abstract void WriteTextFile(string filename, string fileContents);
    }

    /// <summary>
    /// Reads, saves and resets settings classes through one storage. Enums are stored by name.
    /// </summary>
    public class SettingsProvider
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };

        private readonly ISettingsStorage _storage;

        public SettingsProvider(ISettingsStorage storage)
        {
            _storage = storage;
        }

        public T GetSettings<T>() where T : new()
        {
            var settings = CreateDefaults<T>();
            var values = _storage.Load(typeof(T).Name);
            if (values == null) return settings;

            foreach (var property in Properties(typeof(T)))
            {
                if (!values.TryGetPropertyValue(property.Name, out var node)) continue;
                try
                {
                    property.SetValue(settings, node?.Deserialize(property.PropertyType, Options));
                }
                catch (Exception e) when (e is JsonException || e is NotSupportedException || e is InvalidOperationException)
                {
                    // A value that no longer fits its property keeps the default.
                }
            }

            return settings;
        }

        public void SaveSettings<T>(T settings)
        {
            var values = new JsonObject();
            foreach (var property in Properties(typeof(T)))
            {
                values[property.Name] = JsonSerializer.SerializeToNode(property.GetValue(settings), property.PropertyType, Options);
            }

            _storage.Save(typeof(T).Name, values);
        }

        public void ResetToDefaults<T>() where T : new()
        {
            SaveSettings(CreateDefaults<T>());
        }

        private static T CreateDefaults<T>() where T : new()
        {
            var settings = new T();
            foreach (var property in Properties(typeof(T)))
            {
                if (property.GetCustomAttribute<DefaultValueAttribute>() is { } attribute)
                {
                    property.SetValue(settings, ToType(attribute.Value, property.PropertyType));
                }
            }

            return settings;
        }

        private static object ToType(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || type.IsInstanceOfType(value)) return value;
            return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static PropertyInfo[] Properties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.SetMethod?.IsPublic == true && p.GetIndexParameters().Length == 0)
                .ToArray();
        }
    }
}
