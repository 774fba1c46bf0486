/*
 * Gathers what a web Angular wizard service is generated from: the wizard, its items, one editor
 * per page control, and its parameters converted for the web client. Create walks the wizard once
 * to build the item and editor lists, and the private constructor stores them with the context and
 * maps the parameters. The getters then derive service and controller names and OData query text
 * for combo boxes. GetComboBoxSourceFilter and GetCondition pass the mapped parameters to the
 * context to translate filters and conditions into JavaScript.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Validation;

namespace SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular
{
    [JavaScriptExportImportFormat]
    public sealed class WizardServiceExport : NamedTextTransformExportData
    {

        #region Fields

        readonly WebAngularWizardExportContext _context;
        readonly List<WizardItemExport> _items;
        readonly List<WizardEditorExport> _editors;
        #endregion

        #region Constructors

        /// <summary>
        /// Only controls on StepWizardPage pages become editors; other page types are skipped. A
        /// control becomes a WizardComboBoxEditorExport only when its GUI control is a combo box
        /// and its properties are ComboBoxProperties. When there are no control templates, or
        /// either check fails, a plain WizardEditorExport is used.
        /// </summary>
        public static WizardServiceExport Create(Wizard wizard,WebAngularWizardExportContext context,string serviceName)
        {
            var allItems = new List<WizardItemExport>();
            var allEditors = new List<WizardEditorExport>();

            foreach(var item in WizardExtensions.GetAllItems(wizard))
            {
                allItems.Add(new WizardItemExport{CodeName = item.CodeName,ApplicableCondition = item.ApplicableCondition});
            }

            // One names list is shared by every page and control, so GetEditorName is given the
            // whole wizard's list rather than one page's.
            var names = new List<string>();
            foreach (var page in WizardExtensions.GetAllPages(wizard).OfType<StepWizardPage>())
            {
                foreach (var control in page.Controls)
                {
                    var templates = context?.ControlSet?.ControlTemplates;
                    var guiControl = templates != null ? control?.GetGUIControl(templates) : null;
                    var editor =
                        guiControl?.IsComboboxControl == true && control?.Properties is ComboBoxProperties comboBoxProperties ? 
                        new WizardComboBoxEditorExport(control.Member,comboBoxProperties)
                        : new WizardEditorExport();

                    editor.Name = context.GetEditorName(page.Name, control, names);
                    allEditors.Add(editor);
                }

            }

            return new WizardServiceExport(wizard,context,allItems,allEditors,serviceName);
        }

        WizardServiceExport(Wizard wizard, WebAngularWizardExportContext context, List<WizardItemExport> items,List<WizardEditorExport> editors,string serviceName):base(serviceName)
        {
            _context = context;
            _items = items;
            _editors = editors;
            Wizard = wizard;
            // Parameters are converted once here. Each keeps its unique index and gets a
            // class-style web name and a data type resolved through the context's types manager.
            // The result serves as right operands for filters and conditions.
            _parameters = wizard.Parameters.Select(p =>
            {
                var param = new WizardParameter();
                param.Name = WebClientNameHandler.Instance.ClassName(p.Name);
                param.UniqueIndex = p.UniqueIndex;
                param.DataType = p.GetDataType(context.TypesManager);

                return param;
            }).ToArray();
        }

        #endregion

        #region Properties

        public Wizard Wizard { get; private set; }

        /// <summary>
        /// True only when the model is an IDataSource that has validation; any other model gives
        /// false.
        /// </summary>
        public bool HasValidation { get {
            return Wizard.Model is IDataSource entity && entity.HasValidation;
        } }

        public string WizardApiControllerName
        {
            get
            {
                return Wizard.Model.CodeName + "Api";
            }
        }

        public string ObjectFactoryName
        {
            get { return _context.CreateBusinessObjectFactoryName(Wizard); }
        }

        public string WizardInitializationServiceName
        {
            get { return _context.CreateWizardInitializationServiceName(Wizard); }
        }

        public string WizardSettingsControllerName
        {
            get { return Wizard.Name + "WizardSettings"; }
        }

        /// <summary>
        /// Casts the model directly to IDataSource, so unlike HasValidation it requires a
        /// data-source model.
        /// </summary>
        public string ValidationServiceName
        {
            get { return WebClientNameHandler.Instance.VariableName(WebAngularValidationExportContext.CreateValidationServiceName((IDataSource)Wizard.Model)); }
        }

        public IReadOnlyCollection<WizardEditorExport> Editors
        {
            get { return _editors; }
        }

        public IEnumerable<WizardComboBoxEditorExport> ComboBoxes => _editors.OfType<WizardComboBoxEditorExport>();

        public IEnumerable<WizardItemExport> AllItems
        {
            get
            {
                return _items;
            }
        }

        /// <summary>
        /// Returns a quoted JavaScript string literal. With no entity code name the result is ''.
        /// With entity Customer and no options it is 'Customer'. With options it is, for example,
        /// 'Customer?$select=Id,Name&amp;$orderby=Name+desc', after every " + ''" fragment is
        /// removed from the text.
        /// </summary>
        public string GetComboBoxODataQueryPath(WizardComboBoxEditorExport comboBox)
        {            
            var entityName = comboBox?.DataQuery?.Entity?.CodeName;
            if(string.IsNullOrWhiteSpace(entityName))
            {
                return "''";
            }

            var queryOptions = GetComboBoxODataQueryOptions(comboBox);
           
            
            if (!string.IsNullOrEmpty(queryOptions))
            {
                return (("'" + entityName + "?" + queryOptions + "'").Replace(" + ''", ""));
            }

            return "'" + entityName + "'";
        }

        /// <summary>
        /// Joins the select and order-by options with &amp;, dropping empty ones; if both are empty
        /// the result is an empty string.
        /// </summary>
        public string GetComboBoxODataQueryOptions(WizardComboBoxEditorExport comboBox)
        {
            string[] options = {GetComboBoxDataSelectOption(comboBox),GetComboBoxDataOrderByOption(comboBox) };

            if(options.All(string.IsNullOrEmpty))
            {
                return string.Empty;
            }

            return string.Join("&",options.Where(s => !string.IsNullOrEmpty(s)));
        }

        /// <summary>
        /// Gives no select option when the full entity is wanted, or when either the value or the
        /// display member name is blank; value Id and display Name give $select=Id,Name.
        /// </summary>
        string GetComboBoxDataSelectOption(WizardComboBoxEditorExport comboBox)
        {
            if(comboBox == null || comboBox.UseFullEntity)
            {
                return null;
            }

            if(string.IsNullOrWhiteSpace(comboBox.ValueMemberName) || string.IsNullOrWhiteSpace(comboBox.DisplayMemberName))
            {
                return null;
            }

            return "$select=" + comboBox.ValueMemberName + "," + comboBox.DisplayMemberName;
        }

        /// <summary>
        /// The test is on the SourceFilter text, not HasSourceFilter. If the text is set but
        /// HasSourceFilter is false, the context returns null and the result is the empty literal
        /// ''.
        /// </summary>
        public string GetComboBoxSourceFilter(WizardComboBoxEditorExport comboBox,out IReadOnlyCollection<string> usedModelFields)
        {
            if (!string.IsNullOrEmpty(comboBox.SourceFilter))
            {
                return "'" + _context.GetComboBoxDataExpression(Wizard.Model, _parameters, comboBox, out usedModelFields) + "'";
            }

            usedModelFields = System.Array.Empty<string>();
            return null;
        }

        /// <summary>
        /// Skips entries with no field or a blank code name and appends +desc to descending ones.
        /// Fields Name descending and Id ascending give $orderby=Name+desc,Id. If nothing remains,
        /// the result is null.
        /// </summary>
        string GetComboBoxDataOrderByOption(WizardComboBoxEditorExport comboBox)
        {
            if(comboBox?.SortingFields == null || comboBox.SortingFields.Count == 0)
            {
                return null;
            }

            var data = comboBox.SortingFields.Where(f => f?.Field != null && !string.IsNullOrWhiteSpace(f.Field.CodeName))
                .Select(f => f.Sorting == SolveLix.Common.Data.Sorting.Descending ? $"{f.Field.CodeName}+desc" : $"{f.Field.CodeName}").ToArray();

            if(data.Length > 0) 
            { 
                return "$orderby=" + string.Join(",", data);
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Filled by the constructor and not replaced afterwards; read by GetComboBoxSourceFilter
        /// and GetCondition.
        /// </summary>
        IReadOnlyCollection<IWizardParameter> _parameters;

        public object GetCondition(string condition, out IReadOnlyCollection<string> usedFields)
        {
            return _context.GetConditionExpression(condition, Wizard.Model, _parameters, out usedFields);
        }
    }
}
