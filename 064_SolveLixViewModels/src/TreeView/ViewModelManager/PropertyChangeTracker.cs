/*
 * Reports changes to an object's tracked properties as values tagged with property paths. The
 * manager builds, and caches per runtime type, the public properties that count: browsable ones
 * with either the GUI complex marker or an IDependencyExtractor attribute. A tracker subscribes to
 * its object's PropertyChanged, maps the name to a definition and raises Changed. For each complex
 * property it owns a child tracker on the property's current value, whose paths extend its own and
 * whose Changed events it forwards. TrackerPropertyValue reads the value only when Value is read,
 * so listeners see the state at read time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using SolveLix.Common;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.ViewModels.TreeView.ViewModelManager
{
    public sealed class PropertyChangeTracker : IPropertyChangeTracker
    {
        private readonly object _obj;
        private readonly IPropertyChangeTrackerManager _manager;
        private readonly TypePropertyDefinition _typeDefinition;

        /// <summary>
        /// Created on first use by the Complex getter; maps each complex property to the tracker of
        /// its current value.
        /// </summary>
        private Dictionary<PropertyDefinition, IPropertyChangeTracker> _complexProperties;

        public event EventHandler<TrackerPropertyChangedEventArgs> Changed;

        /// <summary>
        /// For a complex property that has a tracker, the child's values come before the property's
        /// own entry. Example: a complex Size with W and H, then a simple Name, yields Size.W,
        /// Size.H, Size, Name. With defaultValues true, each Value falls back to the default.
        /// </summary>
        public IEnumerable<TrackerPropertyValue> GetAllProperties(bool defaultValues = false)
        {
            foreach (var property in _typeDefinition.Properties)
            {
                if (property.IsComplex && Complex.TryGetValue(property, out var prop))
                {
                    foreach (var propertyValue in prop.GetAllProperties(defaultValues))
                        yield return propertyValue;
                }

                yield return GetValue(property, defaultValues);
            }
            
        }

        private void OnChanged(TrackerPropertyChangedEventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        /// <summary>
        /// obj must not be null: the manager returns no definition for null, and the definition is
        /// read at once. A child tracker is made for each complex property whose current value is
        /// not null.
        /// </summary>
        internal PropertyChangeTracker(IPropertyChangeTrackerManager manager, object obj,
            IPropertyDefinitionPath path = null)
        {
            Path = path;
            _manager = manager;
            _obj = obj;
            _typeDefinition = _manager.GetTypePropertyDefinition(obj);
            if (obj is INotifyPropertyChanged changed)
                changed.PropertyChanged += Obj_PropertyChanged;

            if (!_typeDefinition.HasComplexProperties) return;

            foreach (var complexProperty in _typeDefinition.Properties.Where(p => p.IsComplex))
                AddComplexProperty(complexProperty);
        }

        public IPropertyDefinitionPath Path { get; private set; }
        public bool HasComplexProperites => _typeDefinition.HasComplexProperties;
        private Dictionary<PropertyDefinition, IPropertyChangeTracker> Complex =>
            _complexProperties ?? (_complexProperties = new Dictionary<PropertyDefinition, IPropertyChangeTracker>());

        private void Obj_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A name that matches no tracked definition, null or empty included, raises the shared
            // Empty arguments.
            var prop = _typeDefinition.GetProperty(e.PropertyName);
            if (prop == null)
            {
                OnChanged(TrackerPropertyChangedEventArgs.Empty);
                return;
            }

            TrackerPropertyValue[] args;
            // A complex property with a new value gets a rebuilt child tracker, and the event
            // lists the new child's values. If the new value is null, only the reset event raised
            // inside AddComplexProperty goes out.
            if (prop.IsComplex)
            {
                var tracker = AddComplexProperty(prop);
                if (tracker == null)
                    return;
                args = tracker.GetAllProperties(false).ToArray();
            }
            else
            {
                args = new[] { GetValue(prop) };
            }

            OnChanged(new TrackerPropertyChangedEventArgs(args));
        }

        private void ComplexPropertyTracker_Changed(object sender, TrackerPropertyChangedEventArgs e)
        {
            OnChanged(e);
        }

        private IPropertyChangeTracker AddComplexProperty(PropertyDefinition property)
        {
            // The old tracker is unhooked and removed, and its properties are reported with
            // default values, so the old nested values read as cleared before the new ones arrive.
            if (Complex.TryGetValue(property, out var tracker))
            {
                tracker.Changed -= ComplexPropertyTracker_Changed;
                Complex.Remove(property);
                OnChanged(new TrackerPropertyChangedEventArgs(tracker.GetAllProperties(true).ToArray()));
            }

            // A null value leaves the property with no tracker, so GetAllProperties yields only
            // its own entry.
            var complexObj = property.GetValue(_obj);
            if (complexObj == null)
                return null;

            // The child's path is this tracker's path plus the property, so nested values carry
            // the full path.
            tracker = _manager.GetChangeTracker(complexObj, GetPropertyPath(property));
            Complex.Add(property, tracker);
            tracker.Changed += ComplexPropertyTracker_Changed;
            return tracker;
        }

        private TrackerPropertyValue GetValue(PropertyDefinition property, bool defaultValue = false)
        {
            // Object is this tracker's object, which owns the path's last property, and that is
            // where Value reads from.
            return new TrackerPropertyValue(GetPropertyPath(property), !defaultValue ? _obj: null);
        }

        private IPropertyDefinitionPath GetPropertyPath(PropertyDefinition property)
        {
            // A root tracker has a null Path and uses the definition itself as a one-segment path.
            return Path != null ? new PropertyDefinitionPath(Path, property) : property;
        }
    }

    internal sealed class PropertyChangeTrackerManager : IPropertyChangeTrackerManager
    {
        public PropertyChangeTrackerManager()
        {
            _typeDefinitions = new System.Collections.Concurrent.ConcurrentDictionary<Type, TypePropertyDefinition>();
        }

        public TypePropertyDefinition GetTypePropertyDefinition(object obj)
        {
            // GetOrAdd caches per type. Concurrent first calls may run CreateTypeDefinition more
            // than once, but only one result is kept.
            return obj == null
                ? null
                : _typeDefinitions.GetOrAdd(obj.GetType(), CreateTypeDefinition);
        }

        private static TypePropertyDefinition CreateTypeDefinition(Type type)
        {
            var definition = new TypePropertyDefinition();

            var properties = type.GetProperties(BindingFlags.Instance |
                                                BindingFlags.Public |
                                                BindingFlags.GetProperty);
            foreach (var property in properties)
            {
                var browsable = property.GetAttribute<BrowsableAttribute>();
                if (browsable != null && !browsable.Browsable)
                    continue;

                // The complex marker takes precedence; its null extractor is what makes IsComplex
                // true.
                if (property.GetAttribute<GUIComplexPropertyAttribute>() != null)
                    definition.Properties.Add(new PropertyDefinition(property, default(IDependencyExtractor)));
                else
                {
                    // Otherwise the property must carry an attribute implementing
                    // IDependencyExtractor, or it is not tracked.
                    var attr = property.GetAttribute<IDependencyExtractor>();
                    if (attr == null) continue;
                    definition.Properties.Add(new PropertyDefinition(property, attr));
                }
            }

            return definition;
        }

        public IPropertyChangeTracker GetChangeTracker(object obj, IPropertyDefinitionPath path = null)
        {
            // Each call makes a new tracker that subscribes to obj; trackers are not reused.
            return new PropertyChangeTracker(this, obj, path);
        }

        private readonly System.Collections.Concurrent.ConcurrentDictionary<Type, TypePropertyDefinition>
            _typeDefinitions;
    }

    public sealed class TrackerPropertyChangedEventArgs : EventArgs
    {
        public TrackerPropertyChangedEventArgs(params TrackerPropertyValue[] values)
        {
            Values = values;
        }

        public TrackerPropertyValue[] Values { get; private set; }
        public static readonly TrackerPropertyChangedEventArgs Empty = new TrackerPropertyChangedEventArgs(Array.Empty<TrackerPropertyValue>());
    }

    public sealed class TrackerPropertyValue
    {
        public TrackerPropertyValue(IPropertyDefinitionPath path, object obj)
        {
            Path = path;
            Object = obj;
        }

        public IPropertyDefinitionPath Path { get; private set; }
        public object Object { get; private set; }

        /// <summary>
        /// With no Object, Value falls back to the property's DefaultValue; this is how
        /// GetAllProperties(true) reports cleared values.
        /// </summary>
        public object Value
        {
            get
            {
                if (Object != null)
                    return Path.Property.GetValue(Object);
                return Path.Property.DefaultValue;
            }
        }
    }
}
