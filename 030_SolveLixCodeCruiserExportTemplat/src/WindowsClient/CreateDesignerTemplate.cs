/*
 * Builds the C# source text of a WinForms designer partial class, including the `components`
 * container, `Dispose` and `InitializeComponent`, with every designer control placed in a
 * two-column `TableLayoutPanel`. `TransformText` writes the text top to bottom in the order the
 * designer file needs. It writes the usings, then creates each control, then calls `BeginInit` on
 * the controls that support it. Next it configures the table, then each control's own create
 * script, then form properties, then `EndInit`, and last the field declarations. The `Controls`
 * and `ControlsNeedInit` properties are read several times during this pass, and each read is
 * evaluated again from `ScriptObject`.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient
{
    using System; 
    using System.Collections.Generic; 
    using System.Linq; 
    using SolveLix.CodeCruiser.Data.Contracts.Export; 
    using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient; 
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates; 
    using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export; 
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CreateDesignerTemplate : BaseTransformation<SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Export.Designer>
    {
        public override string TransformText()
        {
 
	// Fixed namespaces that the emitted designer code refers to for every form, written before any
	// control-specific ones.
	PrintUsings("System.Windows.Forms", "BusinessFramework.Client.WinForms.IG.Controls", "Infragistics.Win.UltraWinEditors");
	// Each control that needs init can contribute its own using lines, and `Distinct` keeps two
	// controls of the same kind from emitting the same using twice.
	foreach (var usingString in ControlsNeedInit.SelectMany(c => c.GetUsingStrings(Platform, Context)).Distinct()) 
	{
        WriteLine(usingString);
    }

            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write("\r\n{\r\n    partial class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            // Emits the nullable `components` container, the `Dispose` override that disposes it,
            // and the opening of `InitializeComponent`, which creates the container before
            // anything else so later lines can pass it to components.
            this.Write("\r\n    {\r\n\r\n        /// <summary> \r\n        /// Required designer variable.\r\n        /" +
                    "// </summary>\r\n        private System.ComponentModel.IContainer components = n" +
                    "ull;\r\n\r\n        /// <summary> \r\n        /// Clean up any resources being used.\r" +
                    "\n        /// </summary>\r\n        /// <param name=\"disposing\">true if managed r" +
                    "esources should be disposed; otherwise, false.</param>\r\n        protected over" +
                    "ride void Dispose(bool disposing)\r\n        {\r\n            if (disposing && (c" +
                    "omponents != null))\r\n            {\r\n                components.Dispose();\r\n  " +
                    "          }\r\n            base.Dispose(disposing);\r\n        }\r\n\r\n        #regio" +
                    "n Component Designer generated code\r\n\r\n        /// <summary> \r\n        /// Requ" +
                    "ired method for Designer support - do not modify \r\n        /// the contents o" +
                    "f this method with the code editor.\r\n        /// </summary>\r\n        private vo" +
                    "id InitializeComponent()\r\n        {\r\n            this.components = new System" +
                    ".ComponentModel.Container();\r\n\r\n            this.tableLayout = new System.Window" +
                    "s.Forms.TableLayoutPanel();\r\n");
if (IsGridEditorFormDesigner) 
{ 

            this.Write(" \r\n            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(" +
                    "this.components);\r\n");
} 

            this.Write("\r\n");
if (HasControls) 
{
	foreach (var designerControl in Controls) 
	{
			// Qualifies the type only when the control reports a non-blank designer namespace. For
			// example, namespace "My.Controls", name "Editor" and variable "editor" give
			// "this.editor = new My.Controls.Editor();", while a blank namespace gives "new
			// Editor()".
			WriteLine($"\t\t\tthis.{designerControl.Variable} = new {(string.IsNullOrWhiteSpace(designerControl.GetNamespaceForDesigner(Context.NamespacePrefix)) ? string.Empty : $"{designerControl.GetNamespaceForDesigner(Context.NamespacePrefix)}.")}{designerControl.Name}();");
	}
}

            this.Write("\r\n");
if (IsGridEditorFormDesigner) 
{ 

            this.Write("            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1))" +
                    ".BeginInit();\r\n");
} 
if (HasControls) 
{
	foreach (var cont in Controls)
	{ 
		if (cont.SupportInitialize)
		{
			// `BeginInit` is written after every control exists and before any property is set;
			// the matching `EndInit` below uses the same `SupportInitialize` test, so each call is
			// paired.
			WriteLine($"\t\t\t((System.ComponentModel.ISupportInitialize)(this.{cont.Variable})).BeginInit();");
		}
	} 
} 

            this.Write("\r\n");
 if (IsGridEditorFormDesigner) { WriteLine("((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();"); }
	// The row count comes from the highest `GridRow` used, not from the number of controls.
	// Controls in rows 0, 1 and 3 give rows = 4, and with no controls it is 0.
	int rows = HasControls ? Controls.Max(c => c.GridRow) + 1 : 0;
	

            // Layout is suspended on both the table and the form while rows and controls are
            // added, then resumed once at the end. The first column keeps the default style and
            // the second takes 100 percent of the remaining width.
            this.Write("            this.tableLayout.SuspendLayout();\r\n            this.SuspendLayou" +
                    "t();\r\n\r\n             // \r\n            // tableLayout\r\n            // \r\n " +
                    "           this.tableLayout.AutoSize = true;\r\n            this.tableLayout.Doc" +
                    "k = System.Windows.Forms.DockStyle.Fill;\r\n            this.tableLayout.ColumnC" +
                    "ount = 2;\r\n            this.tableLayout.ColumnStyles.Add(new System.Windows.For" +
                    "ms.ColumnStyle());\r\n            this.tableLayout.ColumnStyles.Add(new System.Wi" +
                    "ndows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));\r\n       " +
                    "     this.tableLayout.Name = \"tableLayout\";\r\n            this.tableLayout.RowC" +
                    "ount = ");
            // One row beyond those used by controls is added. In the example above, RowCount
            // becomes 5.
            this.Write(this.ToStringHelper.ToStringWithCulture(rows + 1));
            this.Write(";\r\n");
            // Each used row gets a default `RowStyle`, and the extra last row gets 100 percent, so
            // it absorbs spare height and keeps the control rows together at the top.
            for (int i = 0; i < rows; i++) { 
            this.Write("        this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle())" +
                    ";\r\n");
            } 
            this.Write("        this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(Sy" +
                    "stem.Windows.Forms.SizeType.Percent, 100F));\r\n");
 
			foreach(var control in Controls)
			{ 
            // Places each control in its own column and row cell of the table, using the control's
            // `GridColumn` and `GridRow`.
            this.Write("            this.tableLayout.Controls.Add(this.");
            this.Write(this.ToStringHelper.ToStringWithCulture(control.Variable));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(control.GridColumn));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(control.GridRow));
            this.Write(");\r\n");
			} 
            this.Write("\r\n");
if (IsGridEditorFormDesigner) 
{ 
            this.Write(" \r\n            // \r\n            // bindingSource\r\n            // \r\n       " +
                    "     this.bindingSource.DataSource = typeof(");
            this.Write(this.ToStringHelper.ToStringWithCulture(DataSourceTypeFullName));
            this.Write(");\r\n            // \r\n            // errorProvider1\r\n            // \r\n     " +
                    "       this.errorProvider1.ContainerControl = this;\r\n            this.errorPro" +
                    "vider1.DataSource = this.bindingSource;\r\n");
} 

if (HasControls)
{ 
	foreach (var control in Controls)
	{ 
		// Each control supplies its own block of property assignments, written after all controls
		// are created and placed in the table.
		WriteLine(control.TransformToCreateScript(Context, TemplatesPlatformController.PlatformInternal)); 
	}
} 

            this.Write("\r\n");
 // Written only when some control is flagged `SpecialDetailsControl`. That control is added to
 // `detailsPanel`'s client area and docked to fill it.
 if (HasSpecialDesignerControl) 
 { 
            this.Write("            this.detailsPanel.ClientArea.Controls.Add(this.");
            this.Write(this.ToStringHelper.ToStringWithCulture(SpecialDesignerControl.Variable));
            this.Write(");\r\n            this.");
            this.Write(this.ToStringHelper.ToStringWithCulture(SpecialDesignerControl.Variable));
            this.Write(".Dock = System.Windows.Forms.DockStyle.Fill;\r\n");
 } 

            this.Write("\r\n            // \r\n            // ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            // Form-level settings. The table is added to the form's controls, and the form's
            // `Name` is set to the class name as a string literal.
            this.Write("\r\n            // \r\n            this.AutoScaleDimensions = new System.Drawing" +
                    ".SizeF(8F, 16F);\r\n            this.AutoSize = true;\r\n            this.Controls" +
                    ".Add(this.tableLayout);\r\n            this.Name = \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("\";                    \r\n");
if (HasControls) 
{
	foreach (var cont in Controls)
	{ 
		if (cont.SupportInitialize)
		{
			// Closes the `BeginInit` calls opened earlier, after all properties and parents have
			// been assigned.
			WriteLine($"\t\t\t((System.ComponentModel.ISupportInitialize)(this.{cont.Variable})).EndInit();");
		}
	} 
} 

            this.Write("\r\n");
if (IsGridEditorFormDesigner) 
{ 
            this.Write("            \r\n            ((System.ComponentModel.ISupportInitialize)(this" +
                    ".bindingSource)).EndInit();\r\n            ((System.ComponentModel.ISupportIn" +
                    "itialize)(this.errorProvider1)).EndInit();\r\n");
} 
            // Resumes the table first with `PerformLayout`, then the form, and closes
            // `InitializeComponent` and the region before the field declarations.
            this.Write("            this.tableLayout.ResumeLayout(false);\r\n            this.tableLayout" +
                    ".PerformLayout();\r\n            this.ResumeLayout(false);\r\n\r\n        }\r\n        #" +
                    "endregion\r\n\r\n        private System.Windows.Forms.TableLayoutPanel tableLayout" +
                    ";\r\n");
if (HasControls) 
{ 
	foreach (var designerControl in Controls) 
	{ 
			// Declares a private field for each control, qualified the same way as the creation
			// line so the declared and constructed types match.
			WriteLine($"\t\tprivate {(string.IsNullOrWhiteSpace(designerControl.GetNamespaceForDesigner(Context.NamespacePrefix)) ? string.Empty : $"{designerControl.GetNamespaceForDesigner(Context.NamespacePrefix)}.")}{designerControl.Name} {designerControl.Variable};");
	}
} 
	foreach (var designerControl in ControlsNeedInit)
	{
		// Adds any further declarations the control reports for the internal platform.
		WriteLine($"\t\t{designerControl.GetDesignerDeclarationString(TemplatesPlatformController.PlatformInternal, Context)}");
	}
 
if (IsGridEditorFormDesigner) { 
            this.Write("        private System.Windows.Forms.ErrorProvider errorProvider1;\r\n");
} 

            this.Write("        \r\n    }\r\n}\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
        
  
	/// <summary>
	/// False when `Controls` is null or empty, which lets the loops that test it emit nothing.
	/// </summary>
	public bool HasControls => Controls != null && Controls.Any();

	public bool HasSpecialDesignerControl => SpecialDesignerControl != null;

	/// <summary>
	/// Formats the entities namespace pattern with the namespace prefix and appends the data
	/// object's code name. For example, the pattern "{0}.Entities" with prefix "My" and code name
	/// "Order" gives "My.Entities.Order".
	/// </summary>
	public string DataSourceTypeFullName => $@"{string.Format(Context.Usings.Entities, Context.NamespacePrefix)}.{ScriptObject.DataObject.CodeName}";  
	
	public ICollection<DesignerControl> Controls => ScriptObject.Controls;
	
	/// <summary>
	/// Takes the first control with `SpecialDetailsControl` set, or null when none has it.
	/// </summary>
	public DesignerControl SpecialDesignerControl => Controls.FirstOrDefault(o => o.SpecialDetailsControl);
	
	public bool IsGridEditorFormDesigner => false;

	/// <summary>
	/// True only when the script object exists and its parent is a `WizardPageLegacy`.
	/// </summary>
	public bool IsWizardPageDesigner => ScriptObject?.Parent is WizardPageLegacy;

	/// <summary>
	/// Keeps controls that have custom data, a non-empty declaration string, or at least one using
	/// string. Each read runs the filter again and returns a new list.
	/// </summary>
	public ICollection<DesignerControl> ControlsNeedInit => Controls.Where(cont => cont.CustomData != null || !string.IsNullOrEmpty(cont.GetDesignerDeclarationString(TemplatesPlatformController.PlatformInternal, Context)) || cont.GetUsingStrings(TemplatesPlatformController.PlatformInternal, Context).Count() > 0).ToList();

    }
}
