namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient {
    using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using System.CodeDom.Compiler;
    
    /// <summary>
    ///     Class to produce the template output
    /// </summary>
    
    #line 1 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CreateDesignerControlTemplate : BaseTransformation<DesignerControl> {
        /// <summary>
        ///     Create the template output
        /// </summary>
        public override string TransformText() {
            this.Write("            // \r\n            // ");
            
            #line 3 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write("\r\n            // \r\n");
            
            #line 5 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
if(ScriptObject.HasTextProperty)
            {
            
            #line default
            #line hidden
            this.Write("            this.");
            
            #line 6 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write(".");
            
            #line 6 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.TextProperty));
            
            #line default
            #line hidden
            this.Write(" = ");
            
            #line 6 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.TextPropertyValue));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 7 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
}
 
            
            #line default
            #line hidden
            this.Write("            this.");
            
            #line 9 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write(".Name = \"");
            
            #line 9 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write("\";\r\n            this.");
            
            #line 10 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write(".Margin = new System.Windows.Forms.Padding(");
            
            #line 10 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Margin.Left));
            
            #line default
            #line hidden
            this.Write(", ");
            
            #line 10 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Margin.Top));
            
            #line default
            #line hidden
            this.Write(", ");
            
            #line 10 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Margin.Right));
            
            #line default
            #line hidden
            this.Write(", ");
            
            #line 10 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Margin.Bottom));
            
            #line default
            #line hidden
            this.Write(");\r\n            this.");
            
            #line 11 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write(".Dock = System.Windows.Forms.DockStyle.");
            
            #line 11 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Dock));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 12 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
if(ScriptObject.Binding)
            {
            
            #line default
            #line hidden
            
            #line 13 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
    if(ScriptObject.IsGridControl)
    {
            
            #line default
            #line hidden
            this.Write("            this.");
            
            #line 14 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write(".DataSource = this.");
            
            #line 14 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.BindingSourceName));
            
            #line default
            #line hidden
            this.Write(";\r\n            this.");
            
            #line 15 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write(".DataMember = \"");
            
            #line 15 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.PropertyName));
            
            #line default
            #line hidden
            this.Write("\";\r\n");
            
            #line 16 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
    } else {
            
            #line default
            #line hidden
            this.Write("            this.");
            
            #line 17 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write(".DataBindings.Add(new Binding(\"");
            
            #line 17 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.BindingProperty));
            
            #line default
            #line hidden
            this.Write("\", this.");
            
            #line 17 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.BindingSourceName));
            
            #line default
            #line hidden
            this.Write(", \"");
            
            #line 17 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.PropertyName));
            
            #line default
            #line hidden
            this.Write("\", true, DataSourceUpdateMode.OnPropertyChanged));\r\n");
            
            #line 18 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
    }
            }
            
            #line default
            #line hidden
            
            #line 20 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
if(ScriptObject.TabIndex!=null)
            {
            
            #line default
            #line hidden
            this.Write("            this.");
            
            #line 21 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write(".TabIndex = ");
            
            #line 21 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.TabIndex.Value));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 22 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            }
            
            #line default
            #line hidden
            
            #line 23 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
if(ScriptObject.GridColumnSpan != 1)
            {
            
            #line default
            #line hidden
            this.Write("            this.tableLayout.SetColumnSpan(this.");
            
            #line 24 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write(", ");
            
            #line 24 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GridColumnSpan));
            
            #line default
            #line hidden
            this.Write(");\r\n");
            
            #line 25 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            }
            
            #line default
            #line hidden
            
            #line 26 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
if(ScriptObject.GridRowSpan != 1)
            {
            
            #line default
            #line hidden
            this.Write("            this.tableLayout.SetRowSpan(this.");
            
            #line 27 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Variable));
            
            #line default
            #line hidden
            this.Write(", ");
            
            #line 27 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GridRowSpan));
            
            #line default
            #line hidden
            this.Write(");\r\n");
            
            #line 28 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
            }
            
            #line default
            #line hidden
            
            #line 29 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\CreateDesignerControlTemplate.cs"
 this.WriteLine(ScriptObject.GetDesignerInitializationStrings(TemplatesPlatformController.PlatformInternal, Context)); 
            
            #line default
            #line hidden
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
