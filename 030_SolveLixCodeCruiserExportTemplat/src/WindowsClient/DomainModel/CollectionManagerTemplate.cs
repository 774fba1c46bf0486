using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel
{ 
[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class CollectionManagerTemplate : BaseTransformation<CollectionManagerExport>
{
	public override string TransformText() {
		void WriteValue(object value) => Write(ToStringHelper.ToStringWithCulture(value));

		PrintUsings("System", "System.Collections.Generic", "System.Linq", "BusinessFramework.Client.Common.DomainModel", "BusinessFramework.Client.Contracts.Connection", "BusinessFramework.Client.Contracts.Services.Dialogs", "{0}.Client.Services.Contracts.DomainModel");
		Write("\r\nnamespace ");
		WriteValue(Context.Namespace);
		Write("\r\n{\r\n    /// <inheritdoc cref=\"CodeBehind.CodeBehind");
		WriteValue(Context.ClassName);
		Write("\" />\r\n    public sealed class ");
		WriteValue(Context.ClassName);
		Write(" : CodeBehind.CodeBehind");
		WriteValue(Context.ClassName);
		Write(", I");
		WriteValue(Context.ClassName);
		Write("\r\n    {\r\n        /// <inheritdoc />\r\n        public ");
		WriteValue(Context.ClassName);
		Write("(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService) \r\n            :base(clientFactory, messageBoxService)\r\n        {\r\n        }         \r\n    }\r\n}");
		return GenerationEnvironment.ToString();
	}
}
}
