/*
 * Generates C# source text for a WinForms combo box fed by a QueryableBindingSourceLegacy. The
 * text covers the designer field and its setup, wizard page members, presenter load, refresh and
 * new-item code, and the page-constructor handler that fills the binding source. Every method
 * reads ComboBoxProperties from the parent control, and all generated member names come from
 * MethodPostfix. Names emitted in one piece therefore match calls emitted in another. For example,
 * the designer wires UpdateDataSource…, the presenter's Refresh… calls the page's Set…, and the
 * object-changed code calls Refresh….
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls.Logics
{
	public class ComboBoxLogics : CustomDataCodeConcrete<ComboBox>
	{
		/// <summary>
		/// Supplies type code names for generic arguments and the data-type manager used to
		/// evaluate the source filter.
		/// </summary>
		private readonly IExportDataTypeManager _typesManager;

		public ComboBoxLogics(ComboBox control, IExportDataTypeManager typesManager) : base(control)
		{
			_typesManager = typesManager;
		}

		public override string GetDesignerDeclarationString()
		{
			// The field name is the parent variable plus "BindingSource"; every other generated
			// fragment refers to it by that name.
			return "private BusinessFramework.Client.WinForms.Utils.QueryableBindingSourceLegacy " + Control.Parent.Variable + "BindingSource;";
		}

		public override string GetDesignerInitializationStrings()
		{
			var properties = GetProperties();
			var sb = new StringBuilder();
			var variable = Control.Parent.Variable;
			// "Name" is assumed when no display field was chosen.
			var displayMember = properties.DisplayMember != null ? properties.DisplayMember.CodeName : "Name";
			var valueMember = GetValueMember(properties);
			sb.AppendLine(string.Format("            this.{0}BindingSource = new BusinessFramework.Client.WinForms.Utils.QueryableBindingSourceLegacy();\r\n", variable));
			sb.AppendLine(string.Format("            this.{0}BindingSource.IsPagingEnabled = false;\r\n", variable));
			// A non-search box is a fixed drop-down list. Search mode adds suggest auto-complete
			// and hooks the need-update event to the handler GetWizardPageCode emits. It also sets
			// the text, timer and top-items counters from the properties.
			if (!properties.IsSearchControl)
			{
				sb.AppendLine(string.Format("            this.{0}.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;", variable));
                sb.AppendLine(string.Format("            this.{0}.IsSearchable = false;", variable));
			}
			else
			{
				sb.AppendLine(string.Format("            this.{0}.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;", variable));
				sb.AppendLine(string.Format("            this.{0}.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;", variable));
				sb.AppendLine(string.Format("            this.{0}.IsSearchable = true;", variable));
				sb.AppendLine(string.Format("            this.{0}.OnNeedUpdateDataSource += UpdateDataSource{1};", variable, MethodPostfix()));
				sb.AppendLine(string.Format("            this.{0}.TextCounter = {1};", variable, properties.CharCount));
				sb.AppendLine(string.Format("            this.{0}.TimeCounter = {1};", variable, properties.TimerCount));
				sb.AppendLine(string.Format("            this.{0}.TopItems = {1};", variable, properties.Top));
			}
			sb.AppendLine(string.Format("            this.{0}.DisplayMember = \"{1}\";", variable, displayMember));
			sb.AppendLine(string.Format("            this.{0}.ValueMember = \"{1}\";", variable, valueMember));
			// The binding source is assigned to whichever property the parent names as its
			// data-source property.
			sb.AppendLine(string.Format("            this.{0}.{1} = {0}BindingSource;", variable, Control.Parent.DataSourceProperty));
			return sb.ToString();
		}

		/// <summary>
		/// Shared by designer and new-item code so both use the same key field; it falls back to
		/// "Id" when no value member was set.
		/// </summary>
		private static string GetValueMember(ComboBoxProperties properties) {
			return properties.ValueMember == null ? "Id" : properties.ValueMember.CodeName;
		}

		/// <summary>
		/// If the parent holds no ComboBoxProperties, a new default instance is built on each call,
		/// so nothing written to it is kept.
		/// </summary>
		private ComboBoxProperties GetProperties() { return Control.Parent.ControlProperties as ComboBoxProperties ?? new ComboBoxProperties();}

		public override string GetWizardPageCode()
		{
			var properties = GetProperties();
			// Source may be null here; the later null check guards the search handler.
			var sourceEntityName = properties.Source?.Entity.CodeName;

			var sb = new StringBuilder();

			var suffix = MethodPostfix();
			if (properties.IsSearchControl && properties.Source != null)
			{
				sb.AppendLine(@"
        public void UpdateDataSource" + suffix + @"(object o, CcComboBox.NeedUpdateDataSource needUpdateDataSource)
        {
            " + Control.Parent.Variable + @"BindingSource.RefreshSource(needUpdateDataSource.TextToSearch);
        }");
			}

			// Emits a typed getter casting SelectedBoundObject, and a setter that swaps the
			// binding-source data and re-reads each data binding so the bound value is re-applied
			// against the new list. It also emits a pass-through for the new-item action.
			sb.AppendLine($@"
        public {sourceEntityName} {suffix}ComboBoxValue
        {{
            get {{ return ({sourceEntityName}){Control.Parent.Variable}.SelectedBoundObject; }}
        }}

        public void Set{suffix}(IQueryable<{sourceEntityName}> items)
        {{
            {Control.Parent.Variable}BindingSource.DataSource = items;
            foreach (System.Windows.Forms.Binding dataBinding in {Control.Parent.Variable}.DataBindings)
            {{
                dataBinding.ReadValue();
            }}
        }}

        public void Set{suffix}NewItemAction(Action action)
        {{
            {Control.Parent.Variable}.SetNewItemAction(action);
        }}
");
			return sb.ToString();
		}

		public override string GetWizardPresenterCode(IWizard wizard, IWizardPage page, BindingMember bindingMember)
		{
			var properties = GetProperties();
			// Requires Source to be set: its entity supplies the element type of the query.
			var sourceEntityName = properties.Source.Entity.CodeName;
			var sb = new StringBuilder();

			var filter = new StringBuilder();
			// The filter is compiled only when present. Left-side names resolve against the source
			// entity with prefix "o.", right-side names against the wizard model as
			// CurrentObject./OriginObject., and both sides also resolve wizard parameters.
			if (!string.IsNullOrEmpty(properties.SourceFilter))
			{
				var entity = properties.Source.Entity;
				var leftLinkHandler = GetLeftLinkHandler(entity, wizard);
				var rightLinkHandler = GetRightLinkHandler(wizard);

				var context = ExpressionContextFactories.CSharp.Create(leftLinkHandler, rightLinkHandler);

				string filterString = properties.GetSourceFilter(Control.Parent.BindingMember, WinClientNameHandler.Instance);
				// The evaluated expression is wrapped as .Where(o => …) and appended to
				// GetAllObjects().
				var filterExpression = context.ApplyToExpression(_typesManager.Manager, filterString);
				filter.AppendFormat(".Where(o => {0})", filterExpression);
			}

			// Sorting is appended after the filter, so ordering applies to the filtered query.
			if (properties.SortingFields.Count > 0)
			{
				filter.Append(GenerateSorting(properties.SortingFields));
			}

			// For member "Customer" on page "Main", this emits RefreshCustomerDataSourceOnMain
			// calling Wizard.Main.SetCustomerDataSource(GetCustomerDataSourceOnMain()).
			sb.AppendFormat(@"
        protected void Refresh{2}()
        {{
            Wizard.{0}.Set{1}(Get{2}());
        }}", page.Name, MethodPostfix(), MethodPostfix(page.Name));

			// The manager's second generic argument is the code name of the source entity's key
			// type.
			sb.AppendFormat(@"
        protected virtual IQueryable<{0}> Get{2}()
        {{
            return SessionGlobalServices.GetManager<{0},{3}>().GetAllObjects(){1};
        }}", sourceEntityName, filter, MethodPostfix(page.Name), _typesManager.GetTypeCodeName(properties.Source.Entity.KeyDataTypeKey, false, false));

			// The new-item method opens the configured wizard and returns if the save did not
			// complete. Otherwise it copies the new entity's value-member field onto the bound
			// property of CurrentObject and refreshes. With no binding member, an #error directive
			// is emitted instead of the property name.
			if (properties.NewItemWizard != null)
			{
				sb.AppendFormat(@"
        protected virtual void NewItemAction{0}()
        {{
            var result = EntityManagementService.New(DomainWizards.{1},
                            NewItemAction{0}_SetParameters,
                            NewItemAction{0}_SetDefaults);

            if (!result.SaveToServerComplete)
            {{
                return;
            }}

            CurrentObject.{2} = result.NewEntity.{3};
            Refresh{0}();
        }}

        protected virtual void NewItemAction{0}_SetParameters({4} parameters)
        {{
        }}

        protected virtual void NewItemAction{0}_SetDefaults({4} parameters, {5} obj)
        {{
        }}

", MethodPostfix(page.Name), properties.NewItemWizard.CodeName, bindingMember != null ? bindingMember.Member.CodeName : " #error Binding member ids null ", GetValueMember(properties), properties.NewItemWizard.ParametersCodeName, properties.NewItemWizard.Model.CodeName);
			}

			return sb.ToString();

		}

		/// <summary>
		/// Resolves names in the filter's left side against the source entity's properties ("o.")
		/// and wizard parameters.
		/// </summary>
		private static Func<string, ExpressionLink> GetLeftLinkHandler(IEntity entity, IWizard wizard)
		{
			return
					entity.PropertyMemberLinks("o.")
						.WizardParameters("Wizard.Parameters.", wizard, WinClientNameHandler.Instance);
		}

		/// <summary>
		/// Resolves names in the filter's right side against the wizard model's current and origin
		/// objects and wizard parameters; GetWizardPresenterOnObjectPropertyChangedCode reuses it
		/// to find watched fields.
		/// </summary>
		private static Func<string, ExpressionLink> GetRightLinkHandler(IWizard wizard)
		{
			return
					wizard.Model.PropertyMemberLinks("CurrentObject.", "OriginObject.")
						.WizardParameters("Wizard.Parameters.", wizard, WinClientNameHandler.Instance);
		}

		/// <summary>
		/// Fields Name ascending then Date descending give ".OrderBy(o =&gt;
		/// o.Name).ThenByDescending(o =&gt; o.Date)". An empty sequence would yield just
		/// ".OrderBy", so the caller only calls this when there is at least one field.
		/// </summary>
		public string GenerateSorting(IEnumerable<SortingEntityField> fields)
		{
			var orders = fields.Select(p => $"{(p.Sorting == SolveLix.Common.Data.Sorting.Desc ? "Descending" : string.Empty)}(o => o.{p.Field.CodeName})");
			return ".OrderBy" + string.Join(".ThenBy", orders);
		}

		/// <summary>
		/// Hooks the page's new-item action to the presenter method that GetWizardPresenterCode
		/// emits under the same condition.
		/// </summary>
		public override string GetWizardPresenterOnBeforeWizardShownCode(IWizardPage page)
		{
			var sb = new StringBuilder();
			if (GetProperties().NewItemWizard != null)
			{
				sb.AppendLine("           Wizard." + page.Name + ".Set" + MethodPostfix() + "NewItemAction(NewItemAction" + MethodPostfix(page.Name) + ");");
			}
			return sb.ToString();
		}

		public override string GetWizardPresenterOnObjectChangedCode(IWizardPage page)
		{
			return string.Format("            Refresh{0}();", MethodPostfix(page.Name));
		}

		/// <summary>
		/// Returns null when there is no filter or the filter references no model fields. Otherwise
		/// the emitted block refreshes the list whenever a field the filter depends on changes.
		/// </summary>
		public override string GetWizardPresenterOnObjectPropertyChangedCode(IWizard wizard, IWizardPage page)
		{
			var properties = GetProperties();
			if (string.IsNullOrEmpty(properties.SourceFilter))
			{
				return null;
			}
			var links = DataFilterExtensions.GetLinks(properties.SourceFilter, GetRightLinkHandler(wizard)).OfType<FieldExpressionLink>().ToArray();
			if (links.Length == 0)
			{
				return null;
			}

			// Links for fields A and B give: e.PropertyName == "A" || e.PropertyName == "B".
			var fieldLinks = string.Join("\r\n               || e.PropertyName == ", links.Select(l => string.Format("\"{0}\"", l.Field.CodeName)));

			return string.Format(@"
            if(e.PropertyName == {0})
            {{
                Refresh{1}();
            }}", fieldLinks, MethodPostfix(page.Name));
		}

		/// <summary>
		/// The postfix is the bound member's code name plus "DataSource", plus "On" and the page
		/// name when a page is given.
		/// </summary>
		private string MethodPostfix(string pageSuffix = null)
		{
			pageSuffix = string.IsNullOrEmpty(pageSuffix) ? string.Empty : "On" + pageSuffix;
			return Control.Parent.BindingMember.Member.CodeName + "DataSource" + pageSuffix;
		}

		public override string GetCodePageConstructorStrings()
		{
			var properties = GetProperties();
			var sourceEntityName = properties.Source?.Entity.CodeName;
			var valueFiled = properties.ValueMember != null ? properties.ValueMember.CodeName : "Id";
			string getDataSourceCode;
			// Search mode with a source: non-blank filter text matches the display field. Blank
			// text with no current object yields an empty array. Otherwise only the item whose
			// value field equals the current object's bound property is loaded, so the closed box
			// can still show the selection.
			if (properties.IsSearchControl && properties.Source != null)
			{
				var dataField = properties.DisplayMember;
				var displayField = dataField != null ? dataField.CodeName : "Name";
				// String or missing display fields use .Contains(filterText); other types compare
				// with == after parsing the text through that type's Parse.
				var searchType = dataField == null || dataField.DataTypeKey == DataTypeGuids.String ? ".Contains" : " == " + _typesManager.GetTypeCodeName(dataField.DataTypeKey, false, false) + ".Parse";
				getDataSourceCode = string.Format(
						@"args.Source.UpdateDataSource<{1}>(outs => 
                {{ 
                    if (!string.IsNullOrWhiteSpace(args.FilterText)) 
                    {{
                        return outs.Where(t => t.{0}{2}(args.FilterText)).ToList();
                    }}
                    if (CurrentObject == null)
                    {{
                        return new {1}[0];
                    }}  
                    return outs.Where(o => o.{3} == CurrentObject.{4}).ToList();    
                }});", displayField, sourceEntityName, searchType, valueFiled,
						Control.Parent.PropertyName);
			}
			else
			{
				// A box without search mode loads every source item.
				getDataSourceCode = "args.Source.UpdateDataSource<" + sourceEntityName + ">(outs => outs.ToList());";
			}

			// The result is a statement that subscribes this handler to the binding source's
			// OnUpdateSource event.
			return "        \r\n            " + Control.Parent.Variable + "BindingSource.OnUpdateSource += (sender, args) =>\r\n                " + getDataSourceCode;
		}
	}
}
