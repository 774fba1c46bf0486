/*
 * Turns wizard filter and condition text into JavaScript for the web Angular client and builds the
 * names of the generated wizard services. Both expression methods resolve left operands through
 * property links over an entity. Right operands go through a shared handler that maps wizard
 * model, origin and parameter references onto "wizardState." object paths. Both methods then
 * report which model fields the expression used. The name helpers only append fixed suffixes to
 * the wizard name.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.Services;
using SolveLix.CodeCruiser.Export.Data.Validation;
using SolveLix.CodeCruiser.Export.Data.WinClient;

namespace SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular
{
    public sealed class WebAngularWizardExportContext : WizardExportContext
    {
        #region Constructors

        /// <summary>
        /// Supplies the export context's WebAngularClientInputsConverter as the base's input
        /// converter, so this context always uses the web client conversion.
        /// </summary>
        public WebAngularWizardExportContext(IExportContext exportContext,SolveLix.DatatypeSystem.Contracts.IDataTypeManager typesManager)
            : base(exportContext, exportContext.WebAngularClientInputsConverter,  typesManager)
        {
        }

        

        #endregion

        /// <summary>
        /// Returns null and an empty field list when the combo box has no source filter. Otherwise
        /// left operands are properties of the combo box's data-query entity and right operands
        /// come from the wizard state. The out list holds the code names of used links that are
        /// fields, sorted by name.
        /// </summary>
        public override string GetComboBoxDataExpression(SolveLix.Data.Contracts.ITreeItemTypeDefinition entity,IReadOnlyCollection<IWizardParameter> parameters, WizardComboBoxEditorExport comboBox, out IReadOnlyCollection<string> usedModelFields)
        {
            if (comboBox.HasSourceFilter)
            {
                var filter = comboBox.GetSourceFilter();

                // The handler is wrapped for OData here, whereas GetConditionExpression passes the
                // plain handler to the JavaScript factory.
                var rightOperandLinkHandler = Links.JavaScriptOData(GetRightOperandLinkHandler(entity, parameters));
                var context = ExpressionContextFactories.JavaScriptOData.Create(Links.PropertyMemberLinks(comboBox.DataQuery.Entity), rightOperandLinkHandler);

                var data = context.ApplyToExpression(TypesManager, filter);

                usedModelFields = context.GetUsedLinks().OfType<FieldExpressionLink>().Select(l => l.Field.CodeName).OrderBy(s => s).ToArray();
                return data;
            }

            usedModelFields = System.Array.Empty<string>();
            return null;
        }

        /// <summary>
        /// A null or empty condition yields null and no fields. Field names are gathered from both
        /// used links and used members, then de-duplicated and sorted, so a field referenced twice
        /// appears once.
        /// </summary>
        public override string GetConditionExpression(string condition, SolveLix.Data.Contracts.ITreeItemTypeDefinition entity, IReadOnlyCollection<IWizardParameter> parameters,out IReadOnlyCollection<string> usedFields)
        {
            if(!string.IsNullOrEmpty(condition))
            {
                var rightOperandLinkHandler = GetRightOperandLinkHandler(entity, parameters);
                var context = ExpressionContextFactories.JavaScript.Create(Links.PropertyMemberLinks(entity, "wizardState.model."),rightOperandLinkHandler);

                var exp = context.ApplyToExpression(TypesManager, condition);

                usedFields = context.GetUsedLinks().Union(context.GetUsedMembers()).OfType<FieldExpressionLink>().Select(l => l.Field.CodeName).Distinct().OrderBy(s => s).ToArray();
                return exp;
            }

            usedFields = System.Array.Empty<string>();
            return null;
        }

        /// <summary>
        /// Combines entity property links under the "wizardState.model." and "wizardState.origin."
        /// prefixes with parameter links under "wizardState.parameters.", using
        /// WebClientNameHandler for names.
        /// </summary>
        static System.Func<string,ExpressionLink> GetRightOperandLinkHandler(SolveLix.DatatypeSystem.Contracts.ITypeDefinition entity,IReadOnlyCollection<IWizardParameter> parameters)
        {
            return Links.WizardParameters(Links.PropertyMemberLinks(entity, "wizardState.model.", "wizardState.origin."),"wizardState.parameters.", parameters, WebClientNameHandler.Instance);
        }

        /// <summary>
        /// For a wizard named Order, these three helpers give OrderService, OrderInitialization and
        /// OrderFactory; the wizard name itself is not changed.
        /// </summary>
        public string CreateWizardServiceName(Wizard wizard)
        {
            return wizard.Name + "Service";
        }

        public string CreateWizardInitializationServiceName(Wizard wizard)
        {
            return string.Format("{0}Initialization", wizard.Name);
        }

        public string CreateBusinessObjectFactoryName(Wizard wizard)
        {
            return string.Format("{0}Factory", wizard.Name);
        }
    }
}
