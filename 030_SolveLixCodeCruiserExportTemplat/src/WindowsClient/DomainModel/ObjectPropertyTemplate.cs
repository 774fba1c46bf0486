/*
 * Renders a single property member of a business object class. This is a fragment with no
 * namespace or class wrapper, so it is meant to be placed inside an enclosing class body.
 * TransformText takes the field from the export and the owning entity from the export's parent. It
 * then writes up to three validator attributes, always in the order required, regex and unique,
 * followed by the display attribute and a public virtual property. The property has a getter
 * returning the backing field and a setter passing through SetMemberAndMarkChanged. The owning
 * entity and TypesManager are used only to turn rule conditions into expression text.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel
{
    using System;

    using SolveLix.Common;

    using SolveLix.CodeCruiser.Data;
    using SolveLix.CodeCruiser.Data.Common;
    using SolveLix.CodeCruiser.Data.DataObjects;

    using SolveLix.CodeCruiser.Data.Contracts;
    using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Contracts.Expressions;
    using SolveLix.CodeCruiser.Data.Contracts.Validation;

    using SolveLix.CodeCruiser.Export.Data.Common;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel;

    using GEN = SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel;

    /// <inheritdoc />
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    #line 13 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class ObjectPropertyTemplate : BaseTransformation<BuisnessObjectPropertyExport>
    {

        /// <inheritdoc  />
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            // The owning entity is reached through the field export's parent. It is passed to each
            // rule's GetConditionExpression so conditions can be resolved against it.
            var entity = ScriptObject.Data.Parent.Data;

            // The cast to ISysFieldExport throws InvalidCastException if the export's Data does
            // not implement it. Its Data is the model field that all later steps read.
            var field = ((ISysFieldExport)ScriptObject.Data).Data;

            // The required rule is read only when the field is an EntityField reached through
            // PlainDataObjectProperty. Any other field type gives null here, so no
            // RequiredValidator is written.
            var validRule = ((field as PlainDataObjectProperty)as EntityField)?.RequiredValidationRule;
            // The regex and unique rules only need a PlainDataObjectProperty. For other field
            // types the null-conditional access yields null and the attribute is skipped.
            var regexRule = (field as PlainDataObjectProperty)?.RegexValidationRule;
            var uniqueRule = (field as PlainDataObjectProperty)?.UniqueValidationRule;

            // A rule that exists but is disabled writes nothing, exactly as if it were absent.
            if (validRule != null && validRule.IsEnabled)
            {
                #line default
                #line hidden
                this.Write("        [RequiredValidator(");
#line 37 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
                // The resource text for the RequiredMsg key is written without surrounding quotes,
                // so whatever GetRuleAttributeResource returns becomes the attribute's first
                // argument as-is.
                this.Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetRuleAttributeResource(field, "RequiredMsg")));
#line 37 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
                    // The named Condition argument is added only when the rule has a condition.
                    // Otherwise the attribute closes right after the message.
                    if(validRule.HasCondition)
                    {
                        this.Write(", Condition = @\"");
#line 37 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
                        // The condition goes into a verbatim string, so each double quote is
                        // doubled. Example: Status == "Open" is written as Status == ""Open"",
                        // which the emitted @"..." literal reads back as the original text.
                        this.Write(this.ToStringHelper.ToStringWithCulture(validRule.GetConditionExpression(entity,TypesManager).Replace("\"", "\"\"")));
                        this.Write("\"");
                    }
#line default
#line hidden
                // Closes the RequiredValidator attribute on its own line.
                this.Write(")]\r\n");
#line 38 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
            }
            
            // The regex attribute follows the required one whenever both rules are enabled.
            if (regexRule != null && regexRule.IsEnabled)
            {
                #line default
                #line hidden
                // The pattern sits in a verbatim string, so backslashes in it pass through
                // unchanged and only double quotes need escaping.
                this.Write("        [EmptyOrRegexValidator(@\"");
#line 40 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
                // Example: the pattern \d+"x" becomes @"\d+""x""" in the emitted attribute, and
                // the emitted literal holds \d+"x" again.
                this.Write(this.ToStringHelper.ToStringWithCulture(regexRule.Expression.Replace("\"", "\"\"")));
                this.Write("\", ");
#line 40 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
                // The message resource for the RegexValidationMsg key is the second positional
                // argument, after the pattern.
                this.Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetRuleAttributeResource(field, "RegexValidationMsg")));
#line 40 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
                    if(regexRule.HasCondition)
                    {
                        this.Write(", Condition = @\"");
#line 40 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
                        // Quotes in the regex rule's condition are doubled the same way as the
                        // required rule's condition.
                        this.Write(this.ToStringHelper.ToStringWithCulture(regexRule.GetConditionExpression(entity,TypesManager).Replace("\"", "\"\"")));
                        this.Write("\"");
                    }
#line default
#line hidden
                // Closes the EmptyOrRegexValidator attribute line.
                this.Write(")]\r\n");
#line 41 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
            }
            
            // The unique check comes last among the validators, with the same enable and condition
            // handling as the other two rules.
            if (uniqueRule != null && uniqueRule.IsEnabled)
            {
                #line default
                #line hidden
                this.Write("        [UniqueFieldValidator(");
#line 43 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
                // The UniqueMsg resource is the only positional argument of UniqueFieldValidator.
                this.Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetRuleAttributeResource(field, "UniqueMsg")));
#line 43 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
                    if(uniqueRule.HasCondition)
                    {
                        this.Write(", Condition = @\"");
#line 43 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
                        // The condition expression is resolved against the owning entity and
                        // escaped for a verbatim string before it is written.
                        this.Write(this.ToStringHelper.ToStringWithCulture(uniqueRule.GetConditionExpression(entity,TypesManager).Replace("\"", "\"\"")));
                        this.Write("\"");
                    }
#line default
#line hidden
                // Closes the UniqueFieldValidator attribute line.
                this.Write(")]\r\n");
#line 44 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
            }
            #line default
            #line hidden
            this.Write("\t\t");
#line 45 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
            // GetDisplayAttribute returns the complete attribute text for the field, written on
            // its own line before the property. It is written whether or not any validator was
            // emitted.
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetDisplayAttribute(field)));
            this.Write("\r\n\t\tpublic virtual ");
#line 46 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
            // The field is first converted to its business data type with ToBuisnessDataType, and
            // TypesManager then gives the C# type name written before the property name.
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.TypesManager.GetTypeCodeName( field.ToBuisnessDataType(Context.TypesManager))));
            this.Write(" ");
#line 46 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
            // The property takes the field's CodeName. The backing field name is derived from that
            // same CodeName with ToFieldName, so the emitted getter and setter both refer to the
            // member named by ToFieldName.
            this.Write(this.ToStringHelper.ToStringWithCulture(field.CodeName));
            // DebuggerStepThrough on the accessors lets the debugger step over them.
            this.Write("\r\n        {\r\n            [DebuggerStepThrough]\r\n            get { return ");
#line 48 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(field.CodeName.ToFieldName()));
            // The setter does not assign directly. It passes the backing field by ref together
            // with the new value to SetMemberAndMarkChanged, which the enclosing class must
            // provide.
            this.Write("; }\r\n            [DebuggerStepThrough]\r\n\t\t\tset { SetMemberAndMarkChanged(ref ");
#line 50 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectPropertyTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(field.CodeName.ToFieldName()));
            // The fragment ends at the property's closing brace with no trailing line break. The
            // caller controls what follows.
            this.Write(", value); }\r\n        }");
            return this.GenerationEnvironment.ToString();
        }
    }
    #line default
    #line hidden
}
