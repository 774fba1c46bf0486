using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel
{ 
[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
public class CollectionManagerInterfaceTemplate : BaseTransformation<CollectionManagerInterfaceExport>
{
	public override string TransformText() {
		void WriteValue(object value) => Write(ToStringHelper.ToStringWithCulture(value));

		PrintUsings("System", "System.Collections.Generic", "BusinessFramework.Client.Contracts.DataObjects.Interfaces");
		Write("\r\nnamespace ");
		WriteValue(Context.Namespace);
		Write("\r\n{\r\n\tpublic interface ");
		WriteValue(Context.ClassName);
		Write(" : I");
		WriteValue(ScriptObject.Entity.HasClassicId ? "Classic" : "Object");
		Write("CollectionManager<");
		WriteValue(ScriptObject.Entity.CodeName);
		Write(", ");
		WriteValue(Context.TypesManager.GetTypeCodeName(ScriptObject.Entity.KeyDataTypeKey));
		Write(">\r\n    {\r\n    }\r\n}");
		return GenerationEnvironment.ToString();
	}
}
}
