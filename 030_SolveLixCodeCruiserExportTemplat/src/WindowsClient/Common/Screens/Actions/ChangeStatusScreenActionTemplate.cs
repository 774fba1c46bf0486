namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions;

using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;

[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class ChangeStatusScreenActionTemplate : BaseTransformation<ScreenViewModelActionExport<ChangeStatusActionExport>>
{
    public override string TransformText()
    {
        #line 12 "ChangeStatusScreenActionTemplate.tt"
 base.Write("\r\n    var keys = "+   this.ToStringHelper.ToStringWithCulture(ScriptObject.ParentDataBlock.PropertyName) );
 base.Write(".SelectedItems.Select(obj => "+  this.ToStringHelper.ToStringWithCulture(SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions.WinClientExportExtensions.GetWinClientEntityKey( ScriptObject.Action, Context.TypesManager, "obj.")) );
 base.Write(").ToArray();\r\n    var statusOptions = "+  this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetStatusOptionsLiteralForClr()) );
 base.Write(";\r\n    if (statusOptions.Length == 0)\r\n    {\r\n        return false;\r\n    }\r\n\r\n    " +
        "object selectedStatus;\r\n    using (var form = new System.Windows.Forms.Form())\r\n    {\r\n " +
        "       form.Text = \"Change status\";\r\n        form.FormBorderStyle = System.Windows.Forms" +
        ".FormBorderStyle.FixedDialog;\r\n        form.StartPosition = System.Windows.Forms.FormStartPo" +
        "sition.CenterParent;\r\n        form.MinimizeBox = false;\r\n        form.MaximizeBox = false" +
        ";\r\n        form.ShowInTaskbar = false;\r\n        form.ClientSize = new System.Drawing.Siz" +
        "e(340, 110);\r\n\r\n        var combo = new System.Windows.Forms.ComboBox\r\n        {\r\n      " +
        "      DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList,\r\n            Left = " +
        "12,\r\n            Top = 16,\r\n            Width = 316\r\n        };\r\n        foreach (var" +
        " option in statusOptions)\r\n        {\r\n            combo.Items.Add(option.Name);\r\n        }\r" +
        "\n        combo.SelectedIndex = Math.Min("  );
 base.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetDefaultStatusOptionIndex()) );
 base.Write(", combo.Items.Count - 1);\r\n\r\n        var ok = new System.Windows.Forms.Button\r\n      " +
        "  {\r\n            Text = \"OK\",\r\n            DialogResult = System.Windows.Forms.DialogR" +
        "esult.OK,\r\n            Left = 172,\r\n            Top = 56,\r\n            Width = 75\r\n     " +
        "   };\r\n        var cancel = new System.Windows.Forms.Button\r\n        {\r\n            Tex" +
        "t = \"Cancel\",\r\n            DialogResult = System.Windows.Forms.DialogResult.Cancel,\r\n   " +
        "         Left = 253,\r\n            Top = 56,\r\n            Width = 75\r\n        };\r\n\r\n     " +
        "   form.Controls.Add(combo);\r\n        form.Controls.Add(ok);\r\n        form.Controls.Add(can" +
        "cel);\r\n        form.AcceptButton = ok;\r\n        form.CancelButton = cancel;\r\n\r\n        i" +
        "f (form.ShowDialog() != System.Windows.Forms.DialogResult.OK || combo.SelectedIndex < 0)\r\n  " +
        "      {\r\n            return false;\r\n        }\r\n\r\n        selectedStatus = statusOptions" +
        "[combo.SelectedIndex].Value;\r\n    }\r\n\r\n    var statusTyped = ("  );
 base.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetStatusFieldManagedTypeName(Context.TypesManager)) );
 base.Write(")System.Convert.ChangeType(\r\n        selectedStatus,\r\n        typeof(");
 base.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetStatusFieldConvertTypeName(Context.TypesManager)) );
 base.Write("),\r\n        System.Globalization.CultureInfo.InvariantCulture);\r\n    \r\n    var re" +
        "sult = false;\r\n    foreach (var key in keys)\r\n    {\r\n        result |= EntityManagementSe" +
        "rvice.ChangeStatus<"  );
 base.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.EntityClassName) );
 base.Write(", "  );
 base.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.GetEntityKeyManagedTypeName(Context.TypesManager)) );
 base.Write(">(key, obj =>\r\n        {\r\n            obj." );
 base.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.Action.StatusFieldCodeName) );
 base.Write(" = statusTyped;\r\n        });\r\n    }\r\n\r\n    if (result)\r\n    {\r\n        " );
 base.Write( this.ToStringHelper.ToStringWithCulture(ScriptObject.ParentDataBlock.PropertyName) );
 base.Write(".RaiseDataChanged();\r\n    }\r\n    \r\n    return result;\r\n}\r\n");
        #line default
        #line hidden
        return this.GenerationEnvironment.ToString();
    }
}
#line default
#line hidden
