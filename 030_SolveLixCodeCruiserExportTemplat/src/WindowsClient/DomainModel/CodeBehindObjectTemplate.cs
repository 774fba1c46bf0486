using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using BusinessEntityExport = SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel.BusinessEntityExport;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel
{ 
[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class CodeBehindObjectTemplate : BaseTransformation<CodeBehindExport<BusinessEntityExport>>
{
	public override string TransformText() {
		void WriteValue(object value) => Write(ToStringHelper.ToStringWithCulture(value));

		var entity = ScriptObject.Data.Data;
		var entityModel = entity.Data;
		var properties = GetPropertiesToGenerate(entity).ToList();

		PrintUsings("System", "System.Diagnostics", "System.ComponentModel.DataAnnotations", 
			"System.Collections.Generic", "BusinessFramework.Client.Contracts.DataObjects", 
			"BusinessFramework.Client.Contracts.DataObjects.Attributes", 
			"BusinessFramework.Client.Validation.Contracts", "{0}.Client.Contracts.Properties");
		var keyType = TypesManager.GetTypeCodeName(entityModel.KeyDataTypeKey);

		Write("\r\nnamespace ");
		WriteValue(Context.Namespace);
		Write("\r\n{\r\n    [Serializable]\r\n\t[DebuggerDisplay(\"");
		WriteValue(entityModel.CodeName);
		Write("\" ");
		WriteValue(string.Join(" ", entityModel.Key.Fields.Select(p => $"+ \" {{\"+ nameof({p.CodeName}) +\"}}\"")));
		Write(")]\r\n\t[TypeDisplay(typeof(");
		WriteValue(Context.Resources.GetResourceClassName(entityModel));
		Write("))]\r\n\t[Microsoft.OData.Client.Key(");
		WriteValue(string.Join(", ", entityModel.Key.Fields.Select(p => "nameof(" + p.CodeName + ")")));
		Write(")]\r\n    public abstract class ");
		WriteValue(Context.ClassName);
		Write(" : ");
		WriteValue(entityModel.HasClassicId ? "Classic" : "Abstract");
		Write("DataObject<");
		WriteValue(keyType);
		Write(", ");
		WriteValue(entityModel.CodeName);
		Write(">");
		WriteValue(entityModel.IsFileContainer ? ", IFileLinkContainer" : string.Empty);
		Write("\r\n    {\r\n\t    /// <summary>\r\n        ///     Object's creation method for OData\r\n        /// </summary>\r\n\t    public static ");
		WriteValue(entityModel.CodeName);
		Write(" Create");
		WriteValue(entityModel.CodeName);
		Write("(");
		WriteValue(string.Join(", ", entityModel.Key.Fields.Select(p => $"{TypesManager.GetTypeCodeName(p)} {NameNormalization.ToCamelCase(p.CodeName)}")));
		Write(")\r\n        {\r\n            return new ");
		WriteValue(entityModel.CodeName);
		Write(" {");
		WriteValue(string.Join(", ", entityModel.Key.Fields.Select(p => $"{p.CodeName} = {NameNormalization.ToCamelCase(p.CodeName)}")));
		Write("};\r\n        }\r\n\r\n");

		foreach (var fieldRef in properties) {
			Write("        private ");
			WriteValue(TypesManager.GetTypeCodeName(fieldRef.Data.Data.ToBuisnessDataType(TypesManager)));
			Write(" ");
			WriteValue(NameNormalization.ToFieldName(fieldRef.Data.CodeName));
			Write(";\r\n");
		}

		Write("\r\n        protected ");
		WriteValue(Context.ClassName);
		Write("()\r\n\t\t{\r\n");
		foreach (var property in properties.Select(p => p.Data.Data).OfType<PlainDataObjectProperty>().Where(property => !string.IsNullOrEmpty(property.CodeDefault)))
		{
			Write("            ");
			WriteValue(NameNormalization.ToFieldName(property.CodeName));
			Write(" = ");
			WriteValue(property.CodeDefault);
			Write(";\r\n");
		}
		Write("\t\t}\r\n\r\n\t\tprotected ");
		WriteValue(Context.ClassName);
		Write("(");
		WriteValue(entityModel.CodeName);
		Write(" origin)\r\n\t\t    :base(origin)\r\n\t    {\r\n");
		foreach (var prop in GetPropertiesToGenerate(entity))
		{
			var rprop = prop.Data;
			Write("            ");
			WriteValue(NameNormalization.ToFieldName(rprop.CodeName));
			Write(" = origin.");
			WriteValue(NameNormalization.ToFieldName(rprop.CodeName));
			Write(";\r\n");
		}
		Write("\t\t}\r\n\r\n");

		foreach (var prop in GetPropertiesToGenerate(entity))
		{
			WriteValue(Context.Transform(prop, Platform));
			Write(" \r\n");
		}

		if (!entityModel.HasClassicId) {
			if (entityModel.HasMultiKey) {
				Write("        public override ");
				WriteValue(keyType);
				Write(" GetKey()\r\n        {\r\n            return new ");
				WriteValue(keyType);
				Write("(");
				WriteValue(string.Join(", ", entityModel.Key.Fields.Select(p => p.CodeName)));
				Write(");\r\n        }\r\n");
			} else {
				Write("        public override ");
				WriteValue(keyType);
				Write(" GetKey()\r\n        {\r\n            return  ");
				WriteValue(entityModel.Key.Fields.First().CodeName);
				Write(";\r\n        }\r\n");
			}

			Write("\r\n        \r\n\r\n\t\tpublic override bool IsNew()\r\n\t\t{\r\n\t\t    return ");
			WriteValue(string.Join("|| ", entityModel.Key.Fields.Select(p => $"{p.CodeName} == default({TypesManager.GetTypeCodeName(p)})")));
			Write(";\r\n        }\r\n\r\n\t\tpublic override void MarkNew()\r\n        {\r\n");
			foreach (var field in entityModel.Key.Fields) {
				Write("            ");
				WriteValue(field.CodeName);
				Write(" = default(");
				WriteValue(TypesManager.GetTypeCodeName(field));
				Write(");\r\n");
			}
			Write("        }\r\n");
		}

		if (entityModel.IsFileContainer) {
			Write("        \r\n\r\n        public IEnumerable<FileLink> GetFileLinks()\r\n        {\r\n");
			foreach (var fileLinkProperty in entity.FileLinkProperties.Where(p => p.DataTypeKey == DataTypeGuids.FileLink)) {
				Write("               if (");
				WriteValue(fileLinkProperty.CodeName);
				Write(" != null)\r\n               {\r\n                   yield return ");
				WriteValue(fileLinkProperty.CodeName);
				Write(";\r\n               }\r\n");
			}
			Write("\r\n        }\r\n");
		}

		Write("    } \r\n}\r\n");
		return GenerationEnvironment.ToString();
	}


	private static IEnumerable<BuisnessObjectPropertyExport> GetPropertiesToGenerate(IEntityExport entity) {
    	var properties = entity.Children.Cast<IObjectPropertyExport>().Where(p => !p.IsPrivate());

    	if (entity.HasClassicId) {
    		properties = properties.Where(p => !entity.ObjectPKProperties.Contains(p));
    	}

    	return properties.Select(p => new BuisnessObjectPropertyExport(p));
	}

	public void GetObjectByPropertyId(DataObject propObj, string idPropertyName) {
		Write("\t\t\t\treturn DomainModel.GetObjectByCommonKey<");
		Write(ToStringHelper.ToStringWithCulture(propObj.Name));
		Write(">(");
		Write(ToStringHelper.ToStringWithCulture(idPropertyName));
		Write(");\r\n");
	}
}
}
