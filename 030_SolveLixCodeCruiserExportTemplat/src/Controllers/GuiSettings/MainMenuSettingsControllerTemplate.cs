namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers.GuiSettings
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Contracts.Common;
    using SolveLix.CodeCruiser.Data.Contracts.Resources;
    using SolveLix.CodeCruiser.Data.Screens;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.DatatypeSystem.Contracts;
    
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class MainMenuSettingsControllerTemplate : BaseTransformation<SolveLix.CodeCruiser.Export.Data.GuiSettings.GuiMainMenuSettingsControllerExport>
    {
        
        public override string TransformText()
        {
            this.PrintUsings(new[] {"BusinessFramework.Contracts.GuiSettings.Actions", "BusinessFramework.Contracts.GuiSettings.Fields", 
                                "BusinessFramework.Contracts.GuiSettings.Json", "BusinessFramework.Contracts.GuiSettings.MainMenu", "BusinessFramework.Contracts.GuiSettings.Screens",
                                "BusinessFramework.WebAPI.Common.Request", "BusinessFramework.WebAPI.Contracts.Security", "BusinessFramework.WebAPI.GuiSettingsControllers",
                                this.Context.ApplicationName + ".Contracts", this.Context.ApplicationName + ".WebAPI.Contracts", this.Context.ApplicationName + ".WebAPI.Controllers.Properties"});
            
            #line 20 "MainMenuSettingsControllerTemplate.t4"
 WriteLine(""); 
                
            #line default
            #line hidden
            
            #line 21 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("namespace " + this.Context.Namespace + ";"); 
                
            #line default
            #line hidden
            
            #line 22 "MainMenuSettingsControllerTemplate.t4"
 WriteLine(""); 
                
            #line default
            #line hidden
            
            #line 23 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("/// <summary>"); 
                
            #line default
            #line hidden
            
            #line 24 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("///  Main menu gui settings controller"); 
                
            #line default
            #line hidden
            
            #line 25 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("/// </summary>"); 
                
            #line default
            #line hidden
            
            #line 26 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("[ResolveDependency]"); 
                
            #line default
            #line hidden
            
            #line 27 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("[Route(\"api/[controller]\")]"); 
                
            #line default
            #line hidden
            
            #line 28 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("public sealed class " + this.Context.ClassName); 
                
            #line default
            #line hidden
            
            #line 29 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("(");
                
            #line default
            #line hidden
            
            #line 30 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    IRequestStorageInitializer _requestInitializer,"); 
                
            #line default
            #line hidden
            
            #line 31 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    ISecurityService _securityService)"); 
                
            #line default
            #line hidden
            
            #line 32 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    : GuiSettingsBaseApiController<ISecurityService>(_requestInitializer, _securityService)"); 
                
            #line default
            #line hidden
            
            #line 33 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("{");
                
            #line default
            #line hidden
            
            #line 34 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    /// <summary>"); 
                
            #line default
            #line hidden
            
            #line 35 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    /// Get settings for main menu"); 
                
            #line default
            #line hidden
            
            #line 36 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    /// </summary>"); 
                
            #line default
            #line hidden
            
            #line 37 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    /// <returns></returns>"); 
                
            #line default
            #line hidden
            
            #line 38 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    [HttpGet]"); 
                
            #line default
            #line hidden
            
            #line 39 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    public IActionResult Get()");
                
            #line default
            #line hidden
            
            #line 40 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    {"); 
                
            #line default
            #line hidden
            
            #line 41 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        var result = new MainMenuSettings();"); 
                
            #line default
            #line hidden
            
            #line 42 "MainMenuSettingsControllerTemplate.t4"
            
            if (this.ScriptObject.GetActionMethod != null)
            {
                
            #line default
            #line hidden
            
            #line 44 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        result.Actions = " + this.ScriptObject.GetActionMethod.Name + "();"); 
                
            #line default
            #line hidden
            
            #line 45 "MainMenuSettingsControllerTemplate.t4"
 
            }

            
            #line default
            #line hidden
            
            #line 47 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        var groups = new List<MainMenuScreenGroupSettings>(" + this.ScriptObject.ScreenGroups.Count + ");"); 
                
            #line default
            #line hidden
            
            #line 48 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        var screens = new List<MainMenuScreenSettings>();"); 
                
            #line default
            #line hidden
            
            #line 49 "MainMenuSettingsControllerTemplate.t4"
 WriteLine(""); 
                
            #line default
            #line hidden
            
            #line 50 "MainMenuSettingsControllerTemplate.t4"
 foreach(var group in this.ScriptObject.ScreenGroups){ 
                
            #line default
            #line hidden
            
            #line 51 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        #region " + group.Group.Name); 
                
            #line default
            #line hidden
            
            #line 52 "MainMenuSettingsControllerTemplate.t4"
 foreach(var screen in group.Screens){ var permissionCondition = screen.GetScreenPermissionCondition(Context); var entities = screen.GetRootEntities(); var imagePackLink = !screen.ImageLink.IsDefault ? screen.ImageLink : entities.Length > 0 ? entities.First().ResolveImagePackLink() : ResImagePackLink.Default; 
                
            #line default
            #line hidden
            
            #line 53 "MainMenuSettingsControllerTemplate.t4"
 WriteLine(""); 
                
            #line default
            #line hidden
            
            #line 54 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        if (" + permissionCondition + ")"); 
                
            #line default
            #line hidden
            
            #line 55 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        {"); 
                
            #line default
            #line hidden
            
            #line 56 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            screens.Add(new MainMenuScreenSettings "); 
                
            #line default
            #line hidden
            
            #line 57 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                        { "); 
                
            #line default
            #line hidden
            
            #line 58 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                            Name = \"" + screen.Name + "\","); 
                
            #line default
            #line hidden
            
            #line 59 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                            Title = NormalizeUiTitle(" + this.Context.Resources.GetResource(screen, null) + "),"); 
                
            #line default
            #line hidden
            
            #line 60 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                            Controller = \"" + screen.Name + "Settings\","); 
                
            #line default
            #line hidden
            
            #line 61 "MainMenuSettingsControllerTemplate.t4"
 if(screen.HasParameters){ 
                
            #line default
            #line hidden
            
            #line 62 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                            Parameters = ["); 
                
            #line default
            #line hidden
            
            #line 63 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                                             " + String.Join(",\n                                                 ", screen.Parameters.Select(p => "new ScreenParameter{ Name = @\"" + p.CodeName + "\", DataType = FieldDataType." + this.Context.GuiSettings.GetFieldDataType(p) + " }"))); 
                
            #line default
            #line hidden
            
            #line 64 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                                         ],"); 
                
            #line default
            #line hidden
            
            #line 65 "MainMenuSettingsControllerTemplate.t4"
 } 
                
            #line default
            #line hidden
            
            #line 66 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                            Hidden = " + screen.Hidden.ToString().ToLower() + ","); 
                
            #line default
            #line hidden
            
            #line 67 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                            Image = \"" + imagePackLink.NameBase + "\""); 
                
            #line default
            #line hidden
            
            #line 68 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                        });"); 
                
            #line default
            #line hidden
            
            #line 69 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        }"); 
                
            #line default
            #line hidden
            
            #line 70 "MainMenuSettingsControllerTemplate.t4"
 } 
                
            #line default
            #line hidden
            
            #line 71 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        if (screens.Count != 0)"); 
                
            #line default
            #line hidden
            
            #line 72 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        {"); 
                
            #line default
            #line hidden
            
            #line 73 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            groups.Add(new MainMenuScreenGroupSettings"); 
                
            #line default
            #line hidden
            
            #line 74 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            {"); 
                
            #line default
            #line hidden
            
            #line 75 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                Name = \"" + group.Group.Name + "\","); 
                
            #line default
            #line hidden
            
            #line 76 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                Title = NormalizeUiTitle(" + this.Context.Resources.GetResource(group.Group, null) + "),"); 
                
            #line default
            #line hidden
            
            #line 77 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                Color = new byte[] {" + group.Group.Color[0] + ", " + group.Group.Color[1] + ", " + group.Group.Color[2] + "},"); 
                
            #line default
            #line hidden
            
            #line 78 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                Screens = screens.ToArray()"); 
                
            #line default
            #line hidden
            
            #line 79 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            });"); 
                
            #line default
            #line hidden
            
            #line 80 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        }"); 
                
            #line default
            #line hidden
            
            #line 81 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        screens.Clear();"); 
                
            #line default
            #line hidden
            
            #line 82 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        #endregion"); 
                
            #line default
            #line hidden
            
            #line 83 "MainMenuSettingsControllerTemplate.t4"
 } 
                
            #line default
            #line hidden
            
            #line 84 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        result.Groups = groups.ToArray();"); 
                
            #line default
            #line hidden
            
            #line 85 "MainMenuSettingsControllerTemplate.t4"
 WriteLine(""); 
                
            #line default
            #line hidden
            
            #line 86 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        return Json(result, GuiSettingsJsonSettings.WriteSettings);"); 
                
            #line default
            #line hidden
            
            #line 87 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    }"); 
                
            #line default
            #line hidden
            
            #line 88 "MainMenuSettingsControllerTemplate.t4"
            
            if(this.ScriptObject.GetActionMethod != null)
            {
                this.WriteLine(Context.Transform(this.ScriptObject.GetActionMethod, this.Platform));
            }

            
            #line default
            #line hidden
            
            #line 94 "MainMenuSettingsControllerTemplate.t4"
 WriteLine(""); 
                
            #line default
            #line hidden
            
            #line 95 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    private static string NormalizeUiTitle(string? value)"); 
                
            #line default
            #line hidden
            
            #line 96 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    {"); 
                
            #line default
            #line hidden
            
            #line 97 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        if (string.IsNullOrWhiteSpace(value))"); 
                
            #line default
            #line hidden
            
            #line 98 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        {"); 
                
            #line default
            #line hidden
            
            #line 99 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            return value ?? string.Empty;"); 
                
            #line default
            #line hidden
            
            #line 100 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        }"); 
                
            #line default
            #line hidden
            
            #line 101 "MainMenuSettingsControllerTemplate.t4"
 WriteLine(""); 
                
            #line default
            #line hidden
            
            #line 102 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        var trimmed = value.Trim();"); 
                
            #line default
            #line hidden
            
            #line 103 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        if (trimmed.Length >= 2)"); 
                
            #line default
            #line hidden
            
            #line 104 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        {"); 
                
            #line default
            #line hidden
            
            #line 105 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            var first = trimmed[0];"); 
                
            #line default
            #line hidden
            
            #line 106 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            var last = trimmed[^1];"); 
                
            #line default
            #line hidden
            
            #line 107 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            var wrappedBySingleQuotes = first == '\\'' && last == '\\'';"); 
                
            #line default
            #line hidden
            
            #line 108 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            var wrappedByDoubleQuotes = first == '\\\"' && last == '\\\"';"); 
                
            #line default
            #line hidden
            
            #line 109 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            if (wrappedBySingleQuotes || wrappedByDoubleQuotes)"); 
                
            #line default
            #line hidden
            
            #line 110 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            {"); 
                
            #line default
            #line hidden
            
            #line 111 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("                return trimmed.Substring(1, trimmed.Length - 2).Trim();"); 
                
            #line default
            #line hidden
            
            #line 112 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("            }"); 
                
            #line default
            #line hidden
            
            #line 113 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        }"); 
                
            #line default
            #line hidden
            
            #line 114 "MainMenuSettingsControllerTemplate.t4"
 WriteLine(""); 
                
            #line default
            #line hidden
            
            #line 115 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("        return trimmed;"); 
                
            #line default
            #line hidden
            
            #line 116 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("    }"); 
                
            #line default
            #line hidden
            
            #line 117 "MainMenuSettingsControllerTemplate.t4"
 WriteLine("}"); 
                
            #line default
            #line hidden
            #line default
            #line hidden
            return this.GenerationEnvironment.ToString();
        }
    }
}
