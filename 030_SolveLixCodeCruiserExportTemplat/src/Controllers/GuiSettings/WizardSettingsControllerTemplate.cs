using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.GuiSettings;
using SolveLix.CodeCruiser.Export.Data.Wizards;
using System.Text;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers.GuiSettings
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class WizardSettingsControllerTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.GuiSettings.GuiWizardSettingsControllerExport>
    {
        private void PrintGetWizardItemsMethod(IReadOnlyCollection<IWizardItem> items, string name)
        {
            var itemsMethodName = ScriptObject.GetWizardItemsMethodName(name);

            Write("\r\n    private WizardItem[]? ");
            Write(this.ToStringHelper.ToStringWithCulture(itemsMethodName));
            Write("(WizardSettingsContext context)\r\n    {\r\n        var items = new List<WizardItem>(");
            Write(this.ToStringHelper.ToStringWithCulture(items.Count));
            Write(");\r\n\r\n");
	
            foreach (var wizardItem in items)
            {
            
                Write("        #region ");
                Write(this.ToStringHelper.ToStringWithCulture(wizardItem.Name));
                Write("\r\n        {\r\n            var item = ");
                PrintWizardItem(wizardItem);
                Write(";\r\n\r\n            if (");
                Write(this.ToStringHelper.ToStringWithCulture(wizardItem.Type == WizardItemType.Page ? "item.Editors != null" : "item.Items != null"));
                Write(")\r\n            {\r\n                items.Add(item);\r\n            }\r\n        }\r\n        #endregion\r\n");
	
            }
            
            Write("    \r\n        return items.Count == 0 ? null : items.ToArray();\r\n    }\r\n");

            foreach (var groupWizardPage in items.OfType<WizardPagesGroup>())
            {
                PrintGetWizardItemsMethod(groupWizardPage.Items, groupWizardPage.Name);
            }

            foreach (var stepWizardPage in items.OfType<StepWizardPage>())
            {
                PrintGetEditorsMethod(stepWizardPage);
            }
        }

        private void PrintWizardItem(IWizardItem item)
        {
            Write("new ");
            Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetItemType(item.Type)));
            Write(" \r\n            {\r\n                Name = \"");
            Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
            Write("\",\r\n                Title = ");
            Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetResource(item)));
            Write(",\r\n");
	

            switch (item.Type)
            {
                case WizardItemType.Page:
                    Write("                BannerTitle = ");
                    Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetResource(item, "BannerTitle")));
                    Write(",\r\n                BannerDescription = ");
                    Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetResource(item, "BannerDescription")));
                    Write(",\r\n                Editors = ");
                    Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetEditorsMethodName(item)));
                    Write("(context),\r\n");
                    break;
                case WizardItemType.PageGroup:
                    Write("                Description = ");
                    Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetResource(item, "Desc")));
                    Write(",\r\n                Items = ");
                    Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetWizardItemsMethodName(item.Name)));
                    Write("(context)\r\n");
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(item), item.Type, null);
            }
		
            Write("            }");
        }

        private void PrintGetEditorsMethod(StepWizardPage page)
        {
            var methodName = ScriptObject.GetEditorsMethodName(page);
	
            var editors = page.Controls.Select(c => ScriptObject.Convert(page, c)).ToArray();
	
            Write("\r\n    private WizardPageEditor[] ");
            Write(this.ToStringHelper.ToStringWithCulture(methodName));
            Write("(WizardSettingsContext context)\r\n    {\r\n        var items = new List<WizardPageEditor>(");
            Write(this.ToStringHelper.ToStringWithCulture(editors.Length));
            Write(");\r\n\r\n");
	
            foreach (var editor in editors)
            {
                var perms = ScriptObject.GetWizardEditorPermissions(Context.Security, editor);

                if (string.IsNullOrEmpty(perms))
                {
                    Write("        // ");
                    Write(this.ToStringHelper.ToStringWithCulture(editor.Name));
                    Write("\r\n        items.Add(");
                    PrintWizardEditor(editor);
                    Write(");\r\n            \r\n");
                }
                else
                {
                    Write("        // ");
                    Write(this.ToStringHelper.ToStringWithCulture(editor.Name));
                    Write("\r\n        if (Security.Authorize");
                    Write(this.ToStringHelper.ToStringWithCulture(perms.Contains(",") ? "All" : string.Empty));
                    Write("(");
                    Write(this.ToStringHelper.ToStringWithCulture(perms));
                    Write("))\r\n        {\r\n            items.Add(");
                    PrintWizardEditor(editor);
                    Write(");\r\n        }\r\n\r\n");
                }
            }
            
            Write("        \r\n        return items.Count == 0 ? null : items.ToArray();\r\n    }\r\n");
        }

        private void PrintWizardEditor(WizardPageEditorExport editor)
        {
            Write("new ");
            Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetEditorType(editor.Type)));
            Write(" \r\n        {\r\n            Name = \"");
            Write(this.ToStringHelper.ToStringWithCulture(editor.Name));
            Write("\",\r\n            Title = ");
            Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetResource(editor.ResourceKey)));
            Write(",\r\n            ReadOnly = ");
            Write(this.ToStringHelper.ToStringWithCulture(editor.IsReadOnly.ToString().ToLower()));
            Write(",\r\n            IsEndLine = ");
            Write(this.ToStringHelper.ToStringWithCulture(editor.IsEndLine.ToString().ToLower()));
            Write(",\r\n");
	
            if (editor.Members.Length == 1)
            {
                Write("            Field = ");
                Write(this.ToStringHelper.ToStringWithCulture(GuiSettingsExtension.GenerateField(Context, editor.Members[0], ScriptObject.Wizard.Model)));
                Write(",\r\n");
            }
            else
            {
                Write("            Fields = new []{");
                Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", editor.Members.Select(member => GuiSettingsExtension.GenerateField(Context, member, ScriptObject.Wizard.Model)))));
                Write("},\r\n");
            }
	
            if (editor.Properties != null)
            {
                foreach (var property in editor.Properties)
                {
                    Write("            ");
                    Write(this.ToStringHelper.ToStringWithCulture(property.Name));
                    Write(" = ");
                    Write(this.ToStringHelper.ToStringWithCulture(property.GetValue(ScriptObject.InputsConverter)));
                    Write(",\r\n");
                }
            }

            if (!string.IsNullOrEmpty(editor.ComboBoxDataSourcePath))
            {
                Write("            DataSourcePath = @\"");
                Write(this.ToStringHelper.ToStringWithCulture(editor.ComboBoxDataSourcePath));
                Write("\",\r\n");
            }

            if (editor.EnumOptions != null && editor.EnumOptions.Length > 0)
            {
                Write("            Options = ");
                Write(this.ToStringHelper.ToStringWithCulture(FormatEnumOptions(editor.EnumOptions)));
                Write(",\r\n");
            }

            if (ScriptObject.HasValidation(editor))
            {
                Write("            Validators = new [] \r\n            {\r\n");
                foreach (var validator in ScriptObject.GetValidators(editor))
                {
                    Write("                new Validator {Handler = \"");
                    Write(this.ToStringHelper.ToStringWithCulture(validator.Name));
                    Write("\",Type = ValidatorType.");
                    Write(this.ToStringHelper.ToStringWithCulture(validator.Type.ToString("G")));
                    Write(", Message = ");
                    Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetResource(validator.ResourceKey)));
                    Write("},\r\n");
                }
                Write("            }\r\n");
            }
            
            Write("        }");
        }

        private static string FormatEnumOptions(BusinessFramework.Contracts.GuiSettings.Wizards.Editors.CustomWizardPageEditorOption[] options)
        {
            var builder = new StringBuilder();
            builder.AppendLine("new CustomWizardPageEditorOption[]");
            builder.AppendLine("            {");

            foreach (var option in options)
            {
                var value = FormatStorageLiteral(option.Value);
                builder.Append("                new CustomWizardPageEditorOption { Name = ");
                builder.Append(ToClrStringLiteral(option.Name));
                builder.Append(", Value = ");
                builder.Append(value);
                if (!string.IsNullOrEmpty(option.Color))
                {
                    builder.Append(", Color = ");
                    builder.Append(ToClrStringLiteral(option.Color));
                }
                builder.AppendLine(" },");
            }

            builder.Append("            }");
            return builder.ToString();
        }

        private static string FormatStorageLiteral(object value)
        {
            if (value == null)
            {
                return "null";
            }

            switch (value)
            {
                case bool boolean:
                    return boolean ? "true" : "false";
                case byte:
                case sbyte:
                case short:
                case ushort:
                case int:
                case uint:
                case long:
                case ulong:
                    return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                case float:
                case double:
                case decimal:
                    return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                case string stringValue:
                    return ToClrStringLiteral(stringValue);
                default:
                    return ToClrStringLiteral(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        private static string ToClrStringLiteral(string value)
        {
            if (value == null)
            {
                return "null";
            }

            return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
