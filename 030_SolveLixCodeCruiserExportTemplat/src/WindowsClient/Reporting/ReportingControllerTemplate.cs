#line 1 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Reporting;
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Reporting
{
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.Linq;
	
	/// <summary>
	/// Class to produce the template output
	/// </summary>
	
	[GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
	public class ReportingControllerTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Reporting.ReportingControllerExport>
	{
#line hidden
		/// <summary>
		/// Create the template output
		/// </summary>
		public override string TransformText()
        {
            this.PrintUsings( new[] {
                    "System",
                    "System.IO",
                    "BusinessFramework.Client.Contracts.Reporting",
                    "ReportingFramework.Client.ReportSystem",
                    this.Context.Usings.Entities,
                    this.ScriptObject.ReportSupportObjects.Any() ? "{0}.Client.Reporting.Controllers.Object" : null
                }  );

#line default
#line hidden
			this.Write("\r\nnamespace ");
			
#line 23 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
			
#line default
#line hidden
			this.Write("\r\n{\r\n    public sealed class ");
			
#line 25 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
			
#line default
#line hidden
			this.Write(" : BusinessFramework.Client.Contracts.Reporting.ReportController\r\n    {\r\n        " +
					"public static class ObjectControllerNames\r\n        {\r\n");
			
#line 28 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
 foreach(var entity in this.ScriptObject.ReportSupportObjects) { 
			
#line default
#line hidden
			this.Write("            public const string ");
			
#line 29 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
			
#line default
#line hidden
			this.Write(" = \"");
			
#line 29 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName.ToLower()));
			
#line default
#line hidden
			this.Write("\";\r\n            public const string ");
			
#line 30 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
			
#line default
#line hidden
			this.Write("List = \"");
			
#line 30 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName.ToLower()));
			
#line default
#line hidden
			this.Write("_list\";\r\n            public const string ");
			
#line 31 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
			
#line default
#line hidden
			this.Write("All = \"");
			
#line 31 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName.ToLower()));
			
#line default
#line hidden
			this.Write("_all\";\r\n");
			
#line 32 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
 } 
			
#line default
#line hidden
			this.Write("        }\r\n\r\n        public override Guid Guid\r\n        {\r\n            get { return" +
					" new Guid(\"");
			
#line 37 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Guid));
			
#line default
#line hidden
			this.Write("\"); }\r\n        }\r\n        public override string ModuleName\r\n        {\r\n      " +
					"      get { return \"");
			
#line 40 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ModuleName));
			
#line default
#line hidden
			this.Write("\"; }\r\n        }\r\n        \r\n        public override void FillObjectDescriptors(IObjec" +
					"tControllerDescriptorHolder holder)\r\n        {\r\n");
			
#line 45 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
 foreach (var entity in this.ScriptObject.ReportSupportObjects){ 
			
#line default
#line hidden
			this.Write("            holder.AddDescriptor<");
			
#line 46 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
			
#line default
#line hidden
			this.Write(",");
			
#line 46 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(GetKeyManagedType(entity)));
			
#line default
#line hidden
			this.Write(">(ObjectControllerNames.");
			
#line 46 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
			
#line default
#line hidden
			this.Write(",\r\n                item => new ");
			
#line 47 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
			
#line default
#line hidden
			this.Write("ObjController(item),\r\n                ObjectControllerNames.");
			
#line 48 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
			
#line default
#line hidden
			this.Write("List,\r\n                ObjectControllerNames.");
			
#line 49 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
			
#line default
#line hidden
			this.Write("All,\r\n                list => new ");
			
#line 50 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(entity.CodeName));
			
#line default
#line hidden
			this.Write("ObjListController(list));            \r\n\r\n");
			
#line 52 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\Reporting\ReportingControllerTemplate.tt"
} 
			
#line default
#line hidden
			this.Write("        }\r\n    }\r\n}\r\n");
			return this.GenerationEnvironment.ToString();
		}
public string GetKeyManagedType(IEntity entity)
        {
            var dObj = entity as DataObject ?? ((DataQuery) entity).PrimaryEntity;
            return this.Context.TypesManager.GetTypeCodeName(dObj.KeyDataTypeKey, false, false);
        }
	}
}
#line default
