/*
 * Generates the code-behind base class for a wizard service. Its constructor stores the injected
 * services on the instance. Getters expose the object factory, the template name, the controller
 * names, the initialization and validation services, and the entity name. Items with an applicable
 * condition get an IsVisible method that evaluates the condition against wizardState, plus a
 * getter listing the columns it depends on. Every combo box gets a Data method returning its OData
 * query path, an optional SourceFilter method and a DataDependsOn getter. WizardServiceTemplate
 * generates the subclass and passes this same dependency list to super.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Wizards
{
    public class CodeBehindWizardServiceTemplate : BaseTransformation<JsCodeBehindExport<WizardServiceExport>>
    {
        public override string TransformText()
        {
            var objectFactoryName = WebClientNameHandler.Instance.VariableName(this.ScriptObject.Data.ObjectFactoryName);
            // The order is fixed: odataService, httpService, the initialization service, the
            // object factory, and then the validation service only when HasValidation is set. All
            // names come from WebClientNameHandler.VariableName. This list must match the one
            // built in WizardServiceTemplate, or the subclass's super call would pass services to
            // the wrong parameters.
            var customDeps = $"odataService, httpService, {WebClientNameHandler.Instance.VariableName(this.ScriptObject.Data.WizardInitializationServiceName)}, {objectFactoryName}{(this.ScriptObject.Data.HasValidation? ", " + WebClientNameHandler.Instance.VariableName(this.ScriptObject.Data.ValidationServiceName) : string.Empty)}";;

            this.Write("export default class ");
            // The class name comes from the same helper that the derived service templates use in
            // their extends clause, so the two files agree on it.
            this.Write(this.ToStringHelper.ToStringWithCulture(JsCodeBehindExportHelpers.GetCodeBehindClassName(ScriptObject)));
            this.Write(" {\r\n\tconstructor(\r\n\t\t//--  custom dependencies\r\n\t\t//-- /custom dependencies\r\n\t\t");
            this.Write(this.ToStringHelper.ToStringWithCulture(customDeps));
            this.Write(") {\r\n\t\tObject.assign(this, {");
            // Passing the same string as Object.assign shorthand turns each constructor parameter
            // into a same-named property. The objectFactory and wizardInitializationService
            // getters below read those properties.
            this.Write(this.ToStringHelper.ToStringWithCulture(customDeps));
            this.Write("});\r\n\t}\r\n\r\n\tcustomizeField(field, wizardContext) {\r\n\t}\r\n\r\n\tget objectFactory" +
                    "() {\r\n\t\treturn this.");
            this.Write(this.ToStringHelper.ToStringWithCulture(objectFactoryName));
            this.Write(";\r\n\t}\r\n\r\n\tget template() {\r\n\t\treturn \'");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.Wizard.Name));
            this.Write("\';\t\t\r\n\t}\r\n\r\n\tget domainControllerName() {\r\n\t\treturn \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.WizardApiControllerName));
            this.Write("\";\r\n\t}\r\n\r\n\tget wizardInitializationService() {\r\n\t\treturn this.");
            this.Write(this.ToStringHelper.ToStringWithCulture(WebClientNameHandler.Instance.VariableName(this.ScriptObject.Data.WizardInitializationServiceName)));
            this.Write(";\r\n\t}\r\n\r\n\tget wizardSettingsControllerName() {\r\n\t\treturn \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.WizardSettingsControllerName));
            this.Write("\";\r\n\t}\r\n\r\n\tget validationService(){\r\n\t\treturn \"");
            // This getter returns the validation service's name as a string, not the injected
            // instance, and returns an empty string when the wizard has no validation.
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.HasValidation? this.ScriptObject.Data.ValidationServiceName: string.Empty));
            this.Write("\";\r\n\t}\r\n\r\n\tget entityName() {\r\n\t\treturn \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.Wizard.Model.CodeName));
            this.Write("\"\r\n\t}\r\n\r\n");
            // Only items whose HasApplicableCondition is true get visibility members. Other items
            // get no IsVisible method or DependsOn getter.
            foreach (var item in ScriptObject.Data.AllItems.Where(itm => itm.HasApplicableCondition))
            {
                this.Write("    ");
                this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
                this.Write("IsVisible(wizardState) {\r\n\t\t\t\t\t\t \r\n\t   const result = ");
                // GetCondition fills this as an out argument while building the condition
                // expression. The matching IsVisibleDependsOn getter then reuses it, and a null
                // result yields an empty array.
                IReadOnlyCollection<string> dependsOnColumns;
                this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.GetCondition(item.ApplicableCondition, out dependsOnColumns)));
                // The if turns whatever the condition expression yields into a strict true or
                // false.
                this.Write(";\r\n\t   \r\n\t   if (result){\r\n\t       return true;\r\n\t   }\r\n\t   return false;\r\n\t}\r\n" +
                        "\r\n\tget ");
                this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
                this.Write("IsVisibleDependsOn() {\r\n\t\treturn [");
                // Each column name is single-quoted and comma-joined. For example, columns Name
                // and Age give ['Name', 'Age'].
                this.Write(this.ToStringHelper.ToStringWithCulture(dependsOnColumns != null ? string.Join(", ", dependsOnColumns.Select(f => $"'{f}'")) : string.Empty));
                this.Write("];\r\n\t}\r\n\r\n");
            }
            foreach (var item in ScriptObject.Data.ComboBoxes)
            {
                // Only GetComboBoxSourceFilter fills this. DataDependsOn therefore lists the
                // filter's columns, and it is an empty array when HasSourceFilter is false.
                IReadOnlyCollection<string> dependsOnColumns = null;
                this.Write("   ");
                this.Write(this.ToStringHelper.ToStringWithCulture(item.Name));
                this.Write("Data(wizardState) {\r\n\t\r\n\t    return ");
                // The expression returned by GetComboBoxODataQueryPath is written verbatim as the
                // Data method's return value.
                this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.GetComboBoxODataQueryPath(item)));
                this.Write(";\t    \r\n\t}\r\n");
                if (item.HasSourceFilter)
                {
                    this.Write("\t");
                    this.Write(this.ToStringHelper.ToStringWithCulture(item.Name));
                    this.Write("SourceFilter(wizardState){\r\n\t\treturn ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Data.GetComboBoxSourceFilter(item, out dependsOnColumns)));
                    this.Write(";\t    \r\n\t}\r\n");
                }
                this.Write("\tget ");
                this.Write(this.ToStringHelper.ToStringWithCulture(item.Name));
                this.Write("DataDependsOn(){\r\n\t\treturn [");
                this.Write(this.ToStringHelper.ToStringWithCulture(dependsOnColumns != null ? string.Join(", ", dependsOnColumns.Select(f => $"'{f}'")) : string.Empty));
                this.Write("];\r\n\t}\r\n");
            }
            this.Write("}\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
