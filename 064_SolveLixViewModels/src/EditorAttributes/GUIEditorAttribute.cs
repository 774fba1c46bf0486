using System;

namespace SolveLix.ViewModels.EditorAttributes
{
    /// <summary>
    /// Marks a property with the editor the property grid builds for it. Equality (inherited from
    /// Attribute) compares every field, so equal settings share one editor template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class GUIEditorAttribute : Attribute
    {
        /// <summary>
        /// Overrides the type-based choice of binding the value automatically; null keeps it.
        /// </summary>
        public bool? AutoBind { get; set; }

        /// <summary>
        /// The property is shown only in debug mode.
        /// </summary>
        public bool DebugMode { get; set; }

        /// <summary>
        /// The property stays editable on system items.
        /// </summary>
        public bool CanEditAsSystem { get; set; }
    }

    public sealed class GUICheckBoxAttribute : GUICodeEditorAttribute
    {
    }

    public sealed class GUICollectionEditorAttribute : GUICodeEditorAttribute
    {
    }

    public sealed class GUIDataFilterAttribute : GUICodeEditorAttribute
    {
    }

    /// <summary>
    /// Edits the value through the data template with the given resource key.
    /// </summary>
    public sealed class GUICustomEditAttribute : GUIEditorAttribute
    {
        public GUICustomEditAttribute(string templateName)
        {
            TemplateName = templateName;
        }

        public string TemplateName { get; }
    }

    /// <summary>
    /// Shows the value's own properties nested under the property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class GUIComplexPropertyAttribute : Attribute
    {
        public bool IsExpanded { get; set; }
    }
}
