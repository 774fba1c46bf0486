/*
 * Describes one control placed on a generated wizard designer and supplies the values and code
 * fragments the export templates read for it. Instances come only from the static builders, which
 * copy template, properties and conditions in and then let the control set initialize the control.
 * Binding, grid and details layout, absolute coordinates and conditions are held as plain state.
 * Flags and names of the control type come from ControlTemplate and become false or null without
 * one. Each code-fragment method asks CustomData for a code object through the context's
 * TypesManager and returns null when CustomData is missing.
 */
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Legacy.Properties;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base.Complex;
using SolveLix.Data.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export
{
	public sealed class DesignerControl : CodeTransformationBusinessObject<DesignerControl>, IDesignerControl
	{
		/// <summary>
		/// Shared by every instance: the lock serializes the lazy naming in Variable, including use
		/// of the shared Random, which is not thread-safe.
		/// </summary>
		private static readonly object Locker = new object();
		private static readonly Random Random = new Random();

		private string _variable = string.Empty;
		private string _textPropertyValue = string.Empty;
		private BindingMember _bindingMember;

		public static DesignerControl BuildLabel(Designer parent, IControlTemplate controlTemplate, ControlProperties controlProperties, IControlSet controlSet)
		{
			// Labels get no data type and no data object, so EntityClassName ends up null instead
			// of empty.
			return BuildControl(parent, null, controlTemplate, null, controlProperties, controlSet);
		}

		public static DesignerControl BuildControl(Designer parent, string itemDataType, IControlTemplate controlTemplate, ITreeItemTypeDefinition dataObject, PropertyControl controlPair, IControlSet controlSet)
		{
			// Builds from the property set, then copies the read-only flag and the two conditions
			// that the plain build leaves unset.
			var control = BuildControl(parent, itemDataType, controlTemplate, dataObject, controlPair.Properties, controlSet);
			control.IsReadOnly = controlPair.IsReadOnly;
			control.VisibilityCondition = controlPair.VisibilityCondition;
			control.AccessibilityCondition = controlPair.AccessibilityCondition;
			return control;
		}

		private static DesignerControl BuildControl(Designer parent, string itemDataType, IControlTemplate controlTemplate, ITreeItemTypeDefinition dataObject, ControlProperties controlProperties, IControlSet controlSet)
		{
			var designerControl = new DesignerControl(dataObject, parent)
			{
				Name = controlTemplate.Name,
				ControlTemplate = controlTemplate,
				ControlProperties = controlProperties,
				EndsOnTheRightEdge = false,
				EntityClassName = itemDataType
			};
			// Runs after the initializer, so the control set sees Name, template and properties
			// already in place.
			controlSet.InitializeControl(dataObject, controlTemplate, designerControl);
			return designerControl;
		}

		private DesignerControl(ITreeItemTypeDefinition dataObject, Designer parent)
		{
			Parent = parent;
			DataObject = dataObject;
			// Grid spans start at 1. Margin is created once and is read-only, so callers edit its
			// fields.
			GridColumnSpan = 1;
			GridRowSpan = 1;
			Margin = new Margin();
		}

		[Browsable(true)]
		public string EntityClassName { get; set; } = string.Empty;

		public string GetEntityClassFullName(string moduleName)
		{
			// Example: module Sales and EntityClassName Order give
			// Sales.Common.BusinessObjects.Order.
			return $"{moduleName}.Common.BusinessObjects.{EntityClassName}";
		}

		public Designer Parent { get; }

		public BindingMember BindingMember
		{
			get { return _bindingMember; }
			set
			{
				_bindingMember = value;
				// Clearing the binding clears the name, so the next read of Variable generates an
				// _unknown placeholder again.
				if (value == null)
				{
					Variable = string.Empty;
				}
				else
				{
					// Reading Variable here may already build a name from the new member. If the
					// current name is a placeholder _unknown1{Name} to _unknown99{Name}, which is
					// the range Random.Next(1, 100) yields, it is cleared. The next read then
					// builds _{member name in lower case}{Name}. Example: _unknown42TextBox with
					// member CustomerName becomes _customernameTextBox.
					var variable = Variable;
					for (var i = 1; i < 100; i++)
					{
						if (string.CompareOrdinal(variable, $"_unknown{i}{Name}") == 0)
						{
							Variable = string.Empty;
							break;
						}
					}
				}
			}
		}

		public bool SpecialDetailsControl { get; set; }

		public IControlTemplate ControlTemplate { get; set; }

		public ControlProperties ControlProperties { get; private set; }

		public string PropertyName
		{
			get
			{
				if (BindingMember != null)
				{
					return BindingMember.Member.CodeName;
				}
				return string.Empty;
			}
		}

		public ITreeItemTypeDefinition DataObject { get; }

		[Browsable(true)]
		public bool SupportInitialize
		{
			get { return ControlTemplate != null && ControlTemplate.SupportInitialize; }
		}

		[Browsable(true)]
		public bool Binding
		{
			get { return ControlTemplate != null && ControlTemplate.Binding; }
		}

		public bool IsLabelControl
		{
			get { return ControlTemplate != null && ControlTemplate.IsLabelControl; }
		}

		public bool IsGridControl
		{
			get { return ControlTemplate != null && ControlTemplate.IsGridControl; }
		}

		public bool IsSearchControl
		{
			get { return ControlTemplate != null && ControlTemplate.IsSearchControl; }
		}

		public bool IsMultiLineControl
		{
			get { return ControlTemplate != null && ControlTemplate.IsMultiLineControl; }
		}

		[Browsable(true)]
		public string BindingProperty
		{
			get
			{
				return ControlTemplate?.BindingProperty;
			}
		}

		[Browsable(true)]
		public string Namespace
		{
			get
			{
				return ControlTemplate?.Namespace;
			}
		}

		public string GetNamespaceForDesigner(string moduleName)
		{
			// A namespace equal to the literal < Namespace > counts as not set and falls back to
			// the template's namespace.
			if (CustomData != null)
			{
				if (CustomData.GetNamespace(moduleName) != "< Namespace >")
					return CustomData.GetNamespace(moduleName);
			}
			return Namespace;
		}

		public override string Variable
		{
			get
			{
				lock (Locker)
				{
					// Whitespace counts as unset, so assigning empty forces a new name on the next
					// read; a generated name is kept until reset.
					if (string.IsNullOrWhiteSpace(_variable))
					{
						var memberPart = BindingMember == null ? $"unknown{Random.Next(1, 100)}" : BindingMember.Member.Name.ToLowerInvariant();
						_variable = $"_{memberPart}{Name}";
					}
				}
				return _variable;
			}
			set
			{
				_variable = value;
			}
		}

		public bool NeedInit
		{
			get { return CustomData != null && CustomData.NeedInit; }
		}

		public bool HasTextProperty
		{
			get
			{
				return ControlTemplate != null && ControlTemplate.HasTextProperty;
			}
		}

		public string TextProperty
		{
			get
			{
				return ControlTemplate?.TextProperty;
			}
		}

		public string TextPropertyValue
		{
			get
			{
				// Produces source text, not display text: stored value Name gives "Name" + ":".
				// With nothing stored, BindingMember.DisplayName is used, so a binding member is
				// then required.
				var value = !string.IsNullOrEmpty(_textPropertyValue) ? $"\"{_textPropertyValue}\"" : $"\"{BindingMember.DisplayName}\"";
				return $"{value} + \":\"";
			}
			set
			{
				_textPropertyValue = value;
			}
		}

		public ICustomData CustomData { get; set; }

		public bool EndsOnTheRightEdge { get; set; }

		public string DataSourceProperty
		{
			get { return ControlTemplate?.DataSourceProperty; }
		}

		/// <summary>
		/// Size and Point are structs kept in fields so the properties below can change one
		/// coordinate in place; through a property that assignment would not compile.
		/// </summary>
		private Size _size;

		public double Height
		{
			get { return _size.Height; }
			set { _size.Height = value; }
		}

		private Point _location;

		public double Left
		{
			get { return _location.X; }
			set { _location.X = value; }
		}

		public double Top
		{
			get { return _location.Y; }
			set { _location.Y = value; }
		}

		public double Width
		{
			get { return _size.Width; }
			set { _size.Width = value; }
		}

		public string BindingSourceName
		{
			get
			{
				// Any non-default BindingMemberType binds to the parameters source and the default
				// binds to the data object source; BindingMember must not be null here.
				if (BindingMember.Type != default(BindingMemberType))
					return "parametersBindingSource";
				return "dataObjectBindingSource";
			}
		}

		public string GetDesignerDeclarationString(IPlatform platform, ITransformationContext context)
		{
			// Each fragment method calls CustomData.GetCode again with the context's TypesManager.
			return CustomData?.GetCode(context.TypesManager).GetDesignerDeclarationString();
		}

		public string GetWizardCode(IWizardPage page, IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetWizardCode(page);
		}

		public string GetWizardOnCommitCode(IWizardPage page, IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetWizardPresenterOnCommitWizardSCode(page);
		}

		public string GetCodeInitializationStrings(bool withDataSourceSetting, IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetCodeInitializationStrings(withDataSourceSetting);
		}

		public string GetCodePageConstructorStrings(bool withDataSourceSetting, IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetCodePageConstructorStrings();
		}

		public string GetWizardPageCode(IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetWizardPageCode();
		}

		public string GetWizardPresenterOnObjectChangedCode(IWizardPage page, IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetWizardPresenterOnObjectChangedCode(page);
		}

		public string GetWizardPresenterOnObjectPropertyChangedCode(IWizard wizard, IWizardPage page, IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetWizardPresenterOnObjectPropertyChangedCode(wizard, page);
		}

		public string GetWizardPresenterCode(IWizard wizard, IWizardPage page, IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetWizardPresenterCode(wizard, page, BindingMember);
		}

		public string GetWizardPresenterOnBeforeWizardShowCode(IWizardPage page, IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetWizardPresenterOnBeforeWizardShowCode(page);
		}

		public string GetWizardPresenterOnBeforeWizardShownCode(IWizardPage page, IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetWizardPresenterOnBeforeWizardShownCode(page);
		}

		public string GetWizardPresenterOnWizardSetCode(IWizardPage page, IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetWizardPresenterOnWizardSetCode(page);
		}

		public string GetDesignerInitializationStrings(IPlatform platform, ITransformationContext context)
		{
			return CustomData?.GetCode(context.TypesManager).GetDesignerInitializationStrings();
		}

		public IEnumerable<string> GetUsingStrings(IPlatform platform, ITransformationContext context)
		{
			// Unlike the other fragment methods, this returns an empty sequence instead of null
			// when CustomData is missing, so callers can enumerate it directly.
			if (CustomData == null)
				return new string[0];
			return CustomData.GetCode(context.TypesManager).GetUsingStrings();
		}

		public int DetailsColumn { get; set; }

		public int DetailsRow { get; set; }

		private int _detailsRowSpan = 1;

		public int DetailsRowSpan
		{
			get { return _detailsRowSpan; }
			set
			{
				// A span below 1 throws, so 0 or a negative value leaves the previous span in
				// place.
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException(nameof(value), AppResources.DesignerControl_Argument_less_than_1);
				}
				_detailsRowSpan = value;
			}
		}

		private int _detailsColumnSpan = 1;

		public int DetailsColumnSpan
		{
			get { return _detailsColumnSpan; }
			set
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException(nameof(value), AppResources.DesignerControl_Argument_less_than_1);
				}
				_detailsColumnSpan = value;
			}
		}

		public bool IsReadOnly { get; set; }

		public string AccessibilityCondition { get; set; }

		public string VisibilityCondition { get; set; }

		public string RequiredStyleCondition { get; set; }

		public int? TabIndex { get; set; }

		public int GridColumn { get; set; }

		public int GridRow { get; set; }

		public int GridColumnSpan { get; set; }

		public int GridRowSpan { get; set; }

		public Margin Margin { get; }

		public DockStyle Dock { get; set; }

		public DesignerControl Label { get; set; }

		public bool HasLabel
		{
			get { return Label != null; }
		}

		public string ControlHolderName
		{
			get
			{
				// Example: CodeName CustomerName gives CustomerNameHolder; this and MethodPartName
				// both need BindingMember set.
				return $"{BindingMember.CodeName}Holder";
			}
		}

		public string MethodPartName
		{
			get
			{
				return BindingMember.CodeName;
			}
		}
	}
}
