/*
 * Emits the C# body of a client method that calls a server action over HTTP POST. It builds a URI
 * from the route name and appends query parameters. When needed, it creates request content, which
 * is multipart when file parameters exist, and then posts it. When several parameters travel as
 * content, it also emits a protected content class, which adds GetFileLinks when some property can
 * hold files.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.ActionServices.Methods
{
	using SolveLix.CodeCruiser.Data.Contracts.Types;
	using SolveLix.CodeCruiser.Export.Data;
	using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;
	using SolveLix.CodeCruiser.Export.Data.Common;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;
	using SolveLix.Common;
	using System.Collections.Generic;
	using System.Linq;


	/// <summary>
	/// Class to produce the transformation text for a template.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
	public class CodeBehindClientSideServerDo : BaseTransformation<CodeBehindMethodExport<SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods.ActionImplementationDoMethodExport<SolveLix.CodeCruiser.Data.Actions.Implementations.ServerActionImplementation, ServerActionImplementationExport>>>
    {
		/// <summary>
		/// Create the template output
		/// </summary>
		public override string TransformText()
        {
			var s = base.ScriptObject.Data.Signature;
			this.Write("{\r\n    var uri = ControllerClient.CreateUri().AddPart(\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(((MethodSignature)(s)).RouteName));
			this.Write("\")");
// Parameters are sorted three ways: FileData-typed ones into filesParams, SendAsContent ones into
// contentParams, and all others written immediately as .AddParameter calls chained on the uri.
var contentParams = new List<MethodSignatureParameter>();
var filesParams = new List<MethodSignatureParameter>();
				foreach( var p in ((MethodSignature)(s)).Parameters )
				{
					var implPram = (SolveLix.CodeCruiser.Data.Actions.Implementations.ActionImplementationParameter)(p.Data);
					if(implPram.DataTypeKey == DatatypeSystem.Contracts.DataTypeGuids.FileData)
					{
						filesParams.Add(p);
					}
					else 
					if(implPram.SendAsContent)
					{
						contentParams.Add(p);
					}
					else 
{
			this.Write("\r\n    .AddParameter(\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(((SignatureBase)(p)).Name));
			this.Write("\", ");
			this.Write(this.ToStringHelper.ToStringWithCulture(((SignatureBase)(p)).Name));
			this.Write(")");
}				}
			// The semicolon closes the uri expression, so it must follow the loop that appends the
			// AddParameter calls.
			this.Write(";\r\n\r\n");

var contentData = s.Data.ActionParameters;
if(contentData.HasDataContent || contentData.HasFilesParameters)
{
	// With files but no data content, the text becomes var content = new
	// MultipartFormDataContent(); once the closing ");" below is written.
	if(!contentData.HasDataContent)
	{
			this.Write("    var content = new MultipartFormDataContent(");
	}
	else
	{
			// With data content, the helper is ToMultipartContent when files are also sent, and
			// ToContent otherwise.
			this.Write("    var content = ContentHelper.To");
			this.Write(this.ToStringHelper.ToStringWithCulture(contentData.HasFilesParameters ? "Multipart" :string.Empty));
			this.Write("Content(");
		// Several content parameters are wrapped in an initializer of the content class, e.g.
		// orderId gives OrderId = orderId,. A single one is passed directly as contentParams[0],
		// which assumes the loop above put at least one parameter there.
		if(contentData.HasMultipleParameterContent)
		{
		
			this.Write("    \r\n    new ");
			this.Write(this.ToStringHelper.ToStringWithCulture(s.Data.ContentClassCodeName));
			this.Write("\r\n    {\r\n");
				foreach( var p in contentParams )	
				{
			this.Write("    ");
			this.Write(this.ToStringHelper.ToStringWithCulture(NameNormalization.ToPascalCase(p.Name)));
			this.Write(" = ");
			this.Write(this.ToStringHelper.ToStringWithCulture(p.Name));
			this.Write(",\r\n");
				}
			this.Write("    }");
		}else
		{
			this.Write(this.ToStringHelper.ToStringWithCulture(contentParams[0].Name));
		}}
			this.Write(");\r\n\r\n");

		if(contentData.HasFilesParameters)
		{
			// Each file parameter is added to the multipart content with its CodeName as the part
			// name.
			foreach(var fileParam in contentData.FileParameters)
			{
			this.Write("    content.Add(");
			this.Write(this.ToStringHelper.ToStringWithCulture(fileParam.CodeName));
			this.Write(", \"");
			this.Write(this.ToStringHelper.ToStringWithCulture(fileParam.CodeName));
			this.Write("\");\r\n");
			}
		}
	
}

			this.Write("\r\n    return ControllerClient.HttpPost<");
			this.Write(this.ToStringHelper.ToStringWithCulture(TypesManager.GetTypeCodeName(s.ReturnDataType)));
			this.Write(">(uri.ToString()");
			// The content argument is passed only under the same condition that declared the
			// content variable above.
			this.Write(this.ToStringHelper.ToStringWithCulture((contentData.HasDataContent || contentData.HasFilesParameters ? ", content" : string.Empty)));
			this.Write(");\r\n}\r\n");
			// The content class is emitted under the same HasMultipleParameterContent test as the
			// initializer, so the type the initializer names is generated alongside it.
			if(contentData.HasMultipleParameterContent)
			{
				// When any content property holds files, the class implements IFileLinkContainer
				// and gets a GetFileLinks method.
				bool hasFileContent = contentData.HasFileContent(TypesManager);
			this.Write("\r\nprotected class ");
			this.Write(this.ToStringHelper.ToStringWithCulture(s.Data.ContentClassCodeName));
			this.Write(this.ToStringHelper.ToStringWithCulture(hasFileContent ? ": IFileLinkContainer" : string.Empty));
			this.Write("\r\n{\r\n");
			// Properties cover only the non-file parameters sent as content. Each is named by
			// PascalCase of CodeName and typed through TypesManager.
			foreach( var p in contentData.NonFileParameters.Where(p=>p.SendAsContent))	
				{
			this.Write("    public ");
			this.Write(this.ToStringHelper.ToStringWithCulture(TypesManager.GetTypeCodeName(p)));
			this.Write(" ");
			this.Write(this.ToStringHelper.ToStringWithCulture(NameNormalization.ToPascalCase(p.CodeName)));
			this.Write(" { get; set; }\r\n");
				}
			if(hasFileContent)
			{

			this.Write("\r\n    public IEnumerable<FileLink> GetFileLinks()\r\n    {\r\n");
			// Only file-holding properties are visited, and each is null-checked before its links
			// are yielded.
			foreach( var p in contentData.NonFileParameters.Where(p=>p.SendAsContent && TypesManager.Manager.IsFileHolder(p)))	
				{
			this.Write("        if (");
			this.Write(this.ToStringHelper.ToStringWithCulture(NameNormalization.ToPascalCase(p.CodeName)));
			this.Write(" != null)\r\n        {\r\n");
			// Collection properties yield the links of every item in turn, while single values
			// yield their own links directly.
			if(p.GetDataType(TypesManager.Manager).IsCollection)
			{
			this.Write("            foreach (var item in ");
			this.Write(this.ToStringHelper.ToStringWithCulture(NameNormalization.ToPascalCase(p.CodeName)));
			this.Write(")\r\n            {\r\n                foreach (var link in item.GetFileLinks())\r\n                {\r\n                    yield return link;\r\n                }\r\n            }\r\n");
			}else
			{
			this.Write("            foreach (var link in ");
			this.Write(this.ToStringHelper.ToStringWithCulture(NameNormalization.ToPascalCase(p.CodeName)));
			this.Write(".GetFileLinks())\r\n            {\r\n                     yield return link;\r\n            }\r\n");
			}
			this.Write("        }\r\n");
				}
			this.Write("    }\r\n");
			}
			this.Write("}\r\n");
			}
			return this.GenerationEnvironment.ToString();
		}
	}
}
