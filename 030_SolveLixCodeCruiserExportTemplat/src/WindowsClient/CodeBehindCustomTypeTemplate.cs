namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient {
    using SolveLix.CodeCruiser.Data.Types;
    using SolveLix.CodeCruiser.Export.Data.Types;
    using SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.Common;
    using SolveLix.CodeCruiser.Export.Data;
    using System.CodeDom.Compiler;
    
    /// <summary>
    ///     Class to produce the template output
    /// </summary>
    
    #line 1 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class CodeBehindCustomTypeTemplate : BaseTransformation<CodeBehindExport<WinClientCustomTypeExport>> {
        /// <summary>
        ///     Create the template output
        /// </summary>
        public override string TransformText() {
            var exportData = ScriptObject.Data;
            
            #line 7 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"

PrintUsings("System", "System.Diagnostics", "System.ComponentModel.DataAnnotations", "System.Collections.Generic",
    "BusinessFramework.Contracts");
var baseDataType = TypesManager.GetTypeCodeName(ScriptObject.Data.Data.DataType, false, false);

            
            #line default
            #line hidden
            this.Write("\r\nnamespace ");
            
            #line 13 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            
            #line default
            #line hidden
            this.Write("\r\n{\r\n    /// <summary>\r\n    ///     ");
            
            #line 16 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture((exportData.Data.Description ?? string.Empty).Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n    ///     ")));
            
            #line default
            #line hidden
            this.Write("\r\n    /// </summary>\r\n    [Serializable]\r\n    public abstract class ");
            
            #line 19 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write(" : ");
            this.Write(this.ToStringHelper.ToStringWithCulture((exportData.Data.BaseDataTypeKey == null ? "NotifyObject" : Context.TypesManager.GetTypeCodeName(exportData.Data.BaseDataTypeKey.Value, false, false))));
            this.Write(", ICloneable\r\n    {\r\n");
            
            #line 21 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
foreach (var customTypeProperty in exportData.Data.Properties)
{
            
            #line default
            #line hidden
            this.Write("        private ");
            
            #line 23 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(TypesManager.GetTypeCodeName(customTypeProperty.ToBuisnessDataType(TypesManager))));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 23 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(customTypeProperty.CodeName.ToFieldName()));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 24 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
}

            
            #line default
            #line hidden
            this.Write("\r\n        protected ");
            
            #line 27 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write("()\r\n\t\t{\r\n\t\t}\r\n\r\n\t\tprotected ");
            
            #line 32 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write("(");
            
            #line 32 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            
            #line default
            #line hidden
            this.Write(" origin)\r\n");
            
            #line 33 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
 if ((exportData.Data.BaseDataTypeKey != null)) { ;
            
            #line default
            #line hidden
            this.Write("\t\t    :base(origin)\r\n");
            
            #line 35 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
 } ;
            
            #line default
            #line hidden
            this.Write("\t    {\r\n");
            
            #line 37 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
foreach (var customTypeProperty in exportData.Data.Properties)
{
            
            #line default
            #line hidden
            this.Write("            ");
            
            #line 39 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(customTypeProperty.CodeName.ToFieldName()));
            
            #line default
            #line hidden
            this.Write(" = origin.");
            
            #line 39 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(customTypeProperty.CodeName.ToFieldName()));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 40 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
}

            
            #line default
            #line hidden
            this.Write("\t\t}\r\n\r\n");
            
            #line 43 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
foreach (var customTypeProperty in exportData.Data.Properties)
{
            
            #line default
            #line hidden
            this.Write("        public ");
            
            #line 45 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.TypesManager.GetTypeCodeName(customTypeProperty.ToBuisnessDataType(Context.TypesManager))));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 45 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(customTypeProperty.CodeName));
            
            #line default
            #line hidden
            this.Write("\r\n        {\r\n            [DebuggerStepThrough]\r\n            get { return ");
            
            #line 48 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(customTypeProperty.CodeName.ToFieldName()));
            
            #line default
            #line hidden
            this.Write("; }\r\n            [DebuggerStepThrough]\r\n\t\t\tset \r\n            {\r\n                if (");
            
            #line 51 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(customTypeProperty.CodeName.ToFieldName()));
            
            #line default
            #line hidden
            this.Write(" == value)\r\n                {\r\n                    return;\r\n                } \r\n" +
                    "                ");
            
            #line 55 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(customTypeProperty.CodeName.ToFieldName()));
            
            #line default
            #line hidden
            this.Write(" = value; \r\n                OnPropertyChanged();\r\n            }\r\n        }\r\n" +
                    "");
            
            #line 58 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
}

            
            #line default
            #line hidden
            this.Write("\r\n        object ICloneable.Clone()\r\n        {\r\n            return Clone();\r\n     " +
                    "   }\r\n        \r\n        public ");
            
            #line 66 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture((exportData.Data.BaseDataTypeKey == null ? string.Empty : "new ")));
            
            #line default
            #line hidden
            this.Write("abstract ");
            
            #line 66 "E:\SolveLix\CodeCruiser.Export\Templates\WinClient\Types\BaseClass.cs"
            this.Write(this.ToStringHelper.ToStringWithCulture(baseDataType));
            
            #line default
            #line hidden
            this.Write(" Clone();\r\n\r\n    } \r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
