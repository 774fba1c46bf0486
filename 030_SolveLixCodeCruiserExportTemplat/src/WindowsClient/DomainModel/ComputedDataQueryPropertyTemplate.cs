using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel;
using SolveLix.Common;
using System.CodeDom.Compiler;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel
{ 
	[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ComputedDataQueryPropertyTemplate : BaseTransformation<ComputedDataQueryProperty>
	{
		public override string TransformText() {
			void WriteValue(object value) => Write(ToStringHelper.ToStringWithCulture(value));

			Write("        ");
			WriteValue(Context.Resources.GetDisplayAttribute(ScriptObject));
			Write("\r\n\t\tpublic ");
			WriteValue(Context.TypesManager.GetTypeCodeName(ScriptObject.ToBuisnessDataType(Context.TypesManager)));
			Write(" ");
			WriteValue(ScriptObject.CodeName);
			Write("\r\n        {\r\n            [DebuggerStepThrough]\r\n            get { return ");
			WriteValue(NameNormalization.ToFieldName(ScriptObject.CodeName));
			Write("; }\r\n            [DebuggerStepThrough]\r\n\t\t\tset { SetMemberAndMarkChanged(ref ");
			WriteValue(NameNormalization.ToFieldName(ScriptObject.CodeName));
			Write(", value); }\r\n        }\r\n");
			return this.GenerationEnvironment.ToString();
		}
	}
}
