using SolveLix.Common;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.ViewModels.TreeView.ViewModelManager;

using System;
using System.Collections.Generic;
using System.Reflection;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes
{
    /// <summary>
    /// Implements an editor attribute that allows display elements of a collections in a special editor dropdown combobox
    /// with filter elements by dependencies. Dependent view model must declart a method with name DataTypeDependenciesExtractor.
    /// </summary>
    public sealed class GUIComboBoxDataTypesAttribute : GUIComboBoxAttribute, IDependencyExtractor
    {
        /// <summary>
        /// Set on the first ExtractDepends call and reused for every later call, whatever object
        /// type those calls pass.
        /// </summary>
        private MethodInfo _method;

        public GUIComboBoxDataTypesAttribute()
        {
            // The combobox stores the descriptor Handle as its value and shows DisplayName. The
            // style is looked up by this key.
            SelectedValuePath = nameof(DataTypeDescriptor.Handle);
            DisplayMemberPath = nameof(DataTypeDescriptor.DisplayName);
            Style = "DataTypeDescriptorComboBoxStyle";
        }

        private MethodInfo GetMethod(Type type, Type argType)
        {
            return type.GetMethodInfo("DataTypeDependenciesExtractor", argType);
        }

        public IEnumerable<TreeItemKey> ExtractDepends(TrackerPropertyValue value)
        {
            // The extractor is found from the first value's object type and property type. It is
            // invoked with the current value as its only argument, and the result is cast to
            // TreeItemKey items.
            return (IEnumerable<TreeItemKey>)(_method ?? (_method = GetMethod(value.Object.GetType(), value.Path.Property.PropertyType))).Invoke(value.Object, new object[] { value.Value });
        }
    }
}
