#line 1 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindCollectionManagerTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.CodeBehindExport<SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel.CollectionManagerExport>>
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            var data = this.ScriptObject.Data;
             this.PrintUsings( new[]{
                "System",
                "System.Collections.Generic",
                "System.Linq",
                "BusinessFramework.Client.Common.DomainModel",
                "BusinessFramework.Client.Contracts.Connection",
                "BusinessFramework.Client.Common.DomainModel.Dao",
                "BusinessFramework.Client.Contracts.Services.Dialogs",
                "{0}.Client.Services.Contracts.DomainModel"
             }   ); 
            
#line default
#line hidden
			this.Write("\r\nnamespace ");
			
#line 27 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
			
#line default
#line hidden
			this.Write("\r\n{\r\n    /// <summary>\r\n    /// Collection manager for <see cref=\"");
			
#line 29 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(data.Entity.CodeName));
			
#line default
#line hidden
			this.Write("\"/>\r\n    /// </summary>\r\n    public abstract class ");
			
#line 32 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
			
#line default
#line hidden
			this.Write(" : ");
			
#line 32 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(data.Entity.HasClassicId ? "Classic" : "Object"));
			
#line default
#line hidden
			this.Write("WebApiCollectionManager<");
			
#line 32 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(data.Entity.CodeName));
			
#line default
#line hidden
			this.Write(", ");
			
#line 32 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.TypesManager.GetTypeCodeName(data.Entity.KeyDataTypeKey, false, false)));
			
#line default
#line hidden
			this.Write(">\r\n    {\r\n\t    \r\n\t\t/// <inheritdoc />\r\n        protected ");
			
#line 35 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
			
#line default
#line hidden
			this.Write("(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, boo" +
					"l cacheEnabled = ");
			
#line 35 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(data.Entity.IsCached ? "true" : "false"));
			
#line default
#line hidden
			this.Write(")\r\n\t\t    :base(clientFactory, messageBoxService, cacheEnabled)\r\n        {\r\n" +
					"        }\t\r\n\t\r\n\t    /// <inheritdoc />\r\n\t\tprotected ");
			
#line 39 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
			
#line default
#line hidden
			this.Write("(AbstractDao<");
			
#line 39 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(data.Entity.CodeName));
			
#line default
#line hidden
			this.Write(", ");
			
#line 39 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.TypesManager.GetTypeCodeName(data.Entity.KeyDataTypeKey, false, false)));
			
#line default
#line hidden
			this.Write("> daoObject, bool cacheEnabled = ");
			
#line 39 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(data.Entity.IsCached ? "true" : "false"));
			
#line default
#line hidden
			this.Write(")\r\n            : base(daoObject, cacheEnabled)\r\n        {\r\n        }\r\n" +
					"");
			
#line 45 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
 if (data.Entity.HasMultiKey){ 
			
#line default
#line hidden
			this.Write("        /// <inheritdoc />\r\n        public override ");
			
#line 47 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(data.Entity.CodeName));
			
#line default
#line hidden
			this.Write(" GetReadOnlyObjectByKey(");
			
#line 47 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.TypesManager.GetTypeCodeName(data.Entity.KeyDataTypeKey, false, false)));
			
#line default
#line hidden
			this.Write(" key)\r\n        {\r\n            return GetAllObjects().Where(o => ");
			
#line 49 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(" && ", data.Entity.Key.Fields.Select(f => string.Format("o.{0} == key.{0}", f.CodeName)))));
			
#line default
#line hidden
			this.Write(").FirstOrDefault();\r\n        }\r\n");
			
#line 51 "D:\Code\Base-Product\Code\CodeCruiser\Code\CodeGeneration\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\CodeBehindCollectionManagerTemplate.tt"
 } 
			
#line default
#line hidden
			this.Write("    }\r\n}");
			return this.GenerationEnvironment.ToString();
		}
	}
}
#line default
