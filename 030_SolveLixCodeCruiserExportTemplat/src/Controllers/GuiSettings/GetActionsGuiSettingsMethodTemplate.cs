namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers.GuiSettings
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Linq;
    using SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Data.Contracts.Actions;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.Common;

    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class GetActionsGuiSettingsMethodTemplate : BaseTransformation<SolveLix.CodeCruiser.Export.Data.GuiSettings.GetActionsGuiSettingsMethodExport>
    {
        
        public override string TransformText()
        {
            PrintGetActionsMethod(this.ScriptObject.Actions, this.ScriptObject.Name);
            return this.GenerationEnvironment.ToString();
        }
        
        private void PrintGetActionsMethod(IReadOnlyCollection<GuiWorkActionItemExport> actions, string name)
        {
                
            #line 13 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine(""); 
                
            #line default
            #line hidden
            
            #line 14 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("    private WorkActionItem[] " + name + "()"); 
                
            #line default
            #line hidden
            
            #line 15 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("    {"); 
                
            #line default
            #line hidden
            
            #line 16 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("        var actions = new List<WorkActionItem>(" + actions.Count + ");"); 
                
            #line default
            #line hidden
            
            #line 17 "GetActionsGuiSettingsMethodTemplate.t4"
 if(actions.Any(a => a.Type == WorkActionItemType.Group)) { 
                
            #line default
            #line hidden
            
            #line 18 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("        WorkActionItem[] groupActions;"); 
                
            #line default
            #line hidden
            
            #line 19 "GetActionsGuiSettingsMethodTemplate.t4"
 }
                
            #line default
            #line hidden
            
            #line 20 "GetActionsGuiSettingsMethodTemplate.t4"
 var groupCount = 1; var groups = new List<GuiWorkActionGroupExport>(); foreach(var item in actions) { if(item.Type == WorkActionItemType.Group) { var group = (GuiWorkActionGroupExport)item; groups.Add(group); 
                
            #line default
            #line hidden
            
            #line 21 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            groupActions = " + name + groupCount++ + "();"); 
                
            #line default
            #line hidden
            
            #line 22 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine(""); 
                
            #line default
            #line hidden
            
            #line 23 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            if (groupActions != null)"); 
                
            #line default
            #line hidden
            
            #line 24 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            {    "); 
                
            #line default
            #line hidden
            
            #line 25 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("                actions.Add(new WorkActionGroup"); 
                
            #line default
            #line hidden
            
            #line 26 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("                {"); 
                
            #line default
            #line hidden
            
            #line 27 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("                    Title = " + this.Context.Resources.GetResource(item.ResourceLink) + ","); 
                
            #line default
            #line hidden
            
            #line 28 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("                     Image = \"" + item.Image + "\","); 
                
            #line default
            #line hidden
            
            #line 29 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("                    ClassName = \"" + item.ClassName + "\","); 
                
            #line default
            #line hidden
            
            #line 30 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("                    Position = " + GetPosition(item) + ","); 
                
            #line default
            #line hidden
            
            #line 31 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("                    ToolbarAlligement = WorkActionToolbarAlligement." + item.ToolbarAlligement.ToString("G") + ","); 
                
            #line default
            #line hidden
            
            #line 32 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("                    Items = groupActions"); 
                
            #line default
            #line hidden
            
            #line 33 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("                });"); 
                
            #line default
            #line hidden
            
            #line 34 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            }"); 
                
            #line default
            #line hidden
            
            #line 35 "GetActionsGuiSettingsMethodTemplate.t4"
 } else { var action = (GuiWorkActionExport)item; 
                
            #line default
            #line hidden
            
            #line 36 "GetActionsGuiSettingsMethodTemplate.t4"
 bool hasPermissionCondition = action.Permissions.Count > 0; if(hasPermissionCondition) { 
                
            #line default
            #line hidden
            
            #line 37 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("        if (Security.AuthorizeAll(" + Context.Security.GetPermissionsSplitByComma(action.Permissions) + "))"); 
                
            #line default
            #line hidden
            
            #line 38 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("        {"); 
                
            #line default
            #line hidden
            
            #line 39 "GetActionsGuiSettingsMethodTemplate.t4"
 PushIndent("    "); 
                
            #line default
            #line hidden
            
            #line 40 "GetActionsGuiSettingsMethodTemplate.t4"
 } 
                
            #line default
            #line hidden
            
            #line 41 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("        actions.Add(new WorkAction"); 
                
            #line default
            #line hidden
            
            #line 42 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("        {"); 
                
            #line default
            #line hidden
            
            #line 43 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            Title = " + this.Context.Resources.GetResource(item.ResourceLink) + ","); 
                
            #line default
            #line hidden
            
            #line 44 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            Image = \"" + item.Image + "\","); 
                
            #line default
            #line hidden
            
            #line 45 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            ClassName = \"" + item.ClassName + "\","); 
                
            #line default
            #line hidden
            
            #line 46 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            Position = " + GetPosition(item) + ","); 
                
            #line default
            #line hidden
            
            #line 47 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            ToolbarAlligement = WorkActionToolbarAlligement." + item.ToolbarAlligement.ToString("G") + ","); 
                
            #line default
            #line hidden
            
            #line 48 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            ActionName = \"" + action.ActionName + "\","); 
                
            #line default
            #line hidden
            
            #line 49 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            ActionType = " + action.ActionType + ","); 
                
            #line default
            #line hidden
            
            #line 50 "GetActionsGuiSettingsMethodTemplate.t4"
 if(!string.IsNullOrWhiteSpace(action.WizardName)) { 
                
            #line default
            #line hidden
            
            #line 51 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            WizardName = \"" + action.WizardName + "\","); 
                
            #line default
            #line hidden
            
            #line 52 "GetActionsGuiSettingsMethodTemplate.t4"
 } 
                
            #line default
            #line hidden
            
            #line 53 "GetActionsGuiSettingsMethodTemplate.t4"
 if(!string.IsNullOrWhiteSpace(action.EntityController)) { 
                
            #line default
            #line hidden
            
            #line 54 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            EntityController = \"" + action.EntityController + "\","); 
                
            #line default
            #line hidden
            
            #line 55 "GetActionsGuiSettingsMethodTemplate.t4"
 } 
                
            #line default
            #line hidden
            
            #line 56 "GetActionsGuiSettingsMethodTemplate.t4"
 if(!string.IsNullOrWhiteSpace(action.StatusField)) { 
                
            #line default
            #line hidden
            
            #line 57 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            StatusField = \"" + action.StatusField + "\","); 
                
            #line default
            #line hidden
            
            #line 58 "GetActionsGuiSettingsMethodTemplate.t4"
 } 
                
            #line default
            #line hidden
            
            #line 59 "GetActionsGuiSettingsMethodTemplate.t4"
 if(action.StatusOptions != null && action.StatusOptions.Length > 0) { 
                
            #line default
            #line hidden
            
            #line 60 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            StatusOptions = " + FormatStatusOptions(action.StatusOptions) + ","); 
                
            #line default
            #line hidden
            
            #line 61 "GetActionsGuiSettingsMethodTemplate.t4"
 } 
                
            #line default
            #line hidden
            
            #line 62 "GetActionsGuiSettingsMethodTemplate.t4"
 if(action.Shortcut != ShortcutKey.None) { 
                
            #line default
            #line hidden
            
            #line 63 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("            Shortcut = ShortcutKey." + action.Shortcut.ToString("G") + ","); 
                
            #line default
            #line hidden
            
            #line 64 "GetActionsGuiSettingsMethodTemplate.t4"
 } 
                
            #line default
            #line hidden
            
            #line 65 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("        });"); 
                
            #line default
            #line hidden
            
            #line 66 "GetActionsGuiSettingsMethodTemplate.t4"
 if(hasPermissionCondition) { 
                
            #line default
            #line hidden
            
            #line 67 "GetActionsGuiSettingsMethodTemplate.t4"
 PopIndent(); 
                
            #line default
            #line hidden
            
            #line 68 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("        }"); 
                
            #line default
            #line hidden
            
            #line 69 "GetActionsGuiSettingsMethodTemplate.t4"
 } } } 
                
            #line default
            #line hidden
            
            #line 70 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("        return actions.Count != 0 ? actions.ToArray() : null;"); 
                
            #line default
            #line hidden
            
            #line 71 "GetActionsGuiSettingsMethodTemplate.t4"
 WriteLine("    }"); 
                
            #line default
            #line hidden
            
            #line 73 "GetActionsGuiSettingsMethodTemplate.t4"
 groupCount = 1; foreach(var group in groups) { PrintGetActionsMethod(group.Items, name + groupCount++); } 
                
            #line default
            #line hidden
            #line default
            #line hidden
        }
        
            public static string GetPosition(GuiWorkActionItemExport item)
            {
                return string.Join(" | ",
                    item.Position.GetFlags<ActionPosition>().Select(v => $"WorkActionPosition.{v:G}"));
            }

            private static string FormatStatusOptions(BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks.FieldViewers.CustomViewerOption[] options)
            {
                var sb = new System.Text.StringBuilder();
                sb.AppendLine("new CustomViewerOption[]");
                sb.AppendLine("            {");
                foreach (var opt in options)
                {
                    sb.Append("                new CustomViewerOption { Name = ");
                    sb.Append(ToClrStringLiteral(opt.Name));
                    sb.Append(", Value = ");
                    sb.Append(FormatStorageLiteral(opt.Value));
                    if (!string.IsNullOrEmpty(opt.Color))
                    {
                        sb.Append(", Color = ");
                        sb.Append(ToClrStringLiteral(opt.Color));
                    }
                    sb.AppendLine(" },");
                }
                sb.Append("            }");
                return sb.ToString();
            }

            private static string FormatStorageLiteral(object? value)
            {
                if (value == null) return "null";
                return value switch
                {
                    bool b => b ? "true" : "false",
                    byte or sbyte or short or ushort or int or uint or long or ulong =>
                        System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture),
                    float or double or decimal =>
                        System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture),
                    string s => ToClrStringLiteral(s),
                    _ => ToClrStringLiteral(System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture))
                };
            }

            private static string ToClrStringLiteral(string? value)
            {
                if (value == null) return "null";
                return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"")
                    .Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t")
                    .Replace("\u0085", "\\u0085").Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029") + "\"";
            }
    }
}
