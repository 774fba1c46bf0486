/*
 * Wraps one validation rule of a property for the panel. A generic base edits the on/off flag, the
 * message and a condition filter, and a sealed subclass adds the regular expression and its case
 * setting. Each setter writes to the model and raises its change. The condition editor reads and
 * writes Model.Condition through two delegates given at construction, and the default message is
 * shown in place of an empty one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.ViewModels.Contracts.Filter;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects.Extra
{
    /// <summary>
    /// Expandable panel of one validation rule of a property: on/off, message and the condition
    /// under which the rule applies (a filter over the object's members).
    /// </summary>
    public class PropertyValidationRuleProperties<T> : NotifyObject where T : PropertyValidationRule
    {
        /// <summary>
        /// Text shown when the model holds no message of its own; the Message setter compares
        /// against it by value.
        /// </summary>
        private readonly string _defaultMessage;

        public PropertyValidationRuleProperties(T model, IDataTypeManager typesManager, Func<IReadOnlyCollection<ExpressionLink>> leftMembers, string defaultMessage)
        {
            Model = model;
            _defaultMessage = defaultMessage;
            // The filter model gets a getter and a setter over Model.Condition rather than a copy,
            // so drop-down edits land in the model at once and raise Condition; leftMembers is
            // handed on as a function, not as a collection.
            Condition = new DropDownFilterModel(typesManager, () => Model.Condition, s => { Model.Condition = s; OnPropertyChanged(nameof(Condition)); }, leftMembers);
        }

        [Browsable(false)]
        protected T Model { get; }

        [GUICheckBox]
        [Display(ResourceType = typeof(DisplayResources), Name = "IsEnabled", Order = 1)]
        public bool IsEnabled
        {
            get { return Model.IsEnabled; }
            set { Model.IsEnabled = value; OnPropertyChanged(nameof(IsEnabled)); }
        }

        /// <summary>
        /// An empty message shows (and is exported as) the default message.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "ValidationMessage", Order = 2)]
        public string Message
        {
            get { return string.IsNullOrEmpty(Model.Message) ? _defaultMessage : Model.Message; }
            // Example: with a default of "Required", typing "Required" stores an empty string and
            // the getter keeps showing the default, while any other text is stored as typed.
            set { Model.Message = value == _defaultMessage ? string.Empty : value; OnPropertyChanged(nameof(Message)); }
        }

        [GUIDataFilter]
        [Display(ResourceType = typeof(DisplayResources), Name = "ValidationCondition", Order = 3)]
        public IDropDownFilterModel Condition { get; }

        public override string ToString() => Model.ToString();
    }

    /// <summary>
    /// Panel of the regular-expression rule: the expression and its case handling.
    /// </summary>
    public sealed class PropertyRegexValidationRuleProperties : PropertyValidationRuleProperties<PropertyRegexValidationRule>
    {
        public PropertyRegexValidationRuleProperties(PropertyRegexValidationRule model, IDataTypeManager typesManager, Func<IReadOnlyCollection<ExpressionLink>> leftMembers, string defaultMessage)
            : base(model, typesManager, leftMembers, defaultMessage)
        {
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "RegexExpression", Order = 4)]
        public string Expression
        {
            get { return Model.Expression; }
            // Changing the expression also raises IsEnabled, so bindings reread the flag along
            // with the text.
            set { Model.Expression = value; OnPropertiesChanged(nameof(Expression), nameof(IsEnabled)); }
        }

        [GUICheckBox]
        [Display(ResourceType = typeof(DisplayResources), Name = "CaseInsensitive", Order = 5)]
        public bool CaseInsensitive
        {
            get { return Model.CaseInsensitive; }
            set { Model.CaseInsensitive = value; OnPropertyChanged(nameof(CaseInsensitive)); }
        }
    }
}
