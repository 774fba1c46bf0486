namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess
{
    #nullable enable
    using System;
	using System.Linq;
    using SolveLix.CodeCruiser.Data;
    using SolveLix.CodeCruiser.Data.DataObjects;
    using SolveLix.CodeCruiser.Export.Data;
    using SolveLix.CodeCruiser.Export.Data.Contracts;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
    using SolveLix.CodeCruiser.Export.Data.Domain;
    using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;
    using SolveLix.CodeCruiser.Data.Contracts.Export;

[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class CodeBehindDataObjectRepositoryTemplate : global::SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<global::SolveLix.CodeCruiser.Export.Data.CodeBehindExport<SolveLix.CodeCruiser.Export.Data.Domain.DataAccess.DataObjectRepositoryExport>>
{
public override string TransformText()
{
		var ctx = this.Context;

		var export = this.ScriptObject?.Data
			?? throw new InvalidOperationException($"{nameof(CodeBehindDataObjectRepositoryTemplate)} has no script object.");

		if (ctx == null)
		{
			throw new InvalidOperationException($"{nameof(CodeBehindDataObjectRepositoryTemplate)} has no transformation context.");
		}
		
		var repo = export;
		var de = export?.Data;
		DataObject? dataDe = de?.Data;
		
		string ns = ctx?.Namespace ?? string.Empty;
		
		string repositoryName = ctx?.ClassName ?? export.Name;
		var dataCodeName = de?.CodeName ?? "object";
		var usingEntities = ctx?.Usings?.Entities ?? "{0}.WebAPI.Contracts.DataObjects";
		var entitiesNamespace = string.Format(usingEntities, ctx?.NamespacePrefix);
		
		var dataType = dataCodeName == "object" ? dataCodeName : $"global::{entitiesNamespace}.{dataCodeName}";
		var fileLinks = de?.FileLinkProperties?.Where(p => p != null).ToArray();
		var hasFileLinks = de?.HasFileLinks == true && fileLinks?.Length > 0;

var usings = new[] 
{
	"System",
	"System.Linq",
	"BusinessFramework.Contracts",
	"BusinessFramework.WebAPI.Common.Data",
	"BusinessFramework.WebAPI.Contracts.Data",
	ctx.Usings?.EntityKeys,
	"{0}.WebAPI.Contracts",
	"{0}.WebAPI.Contracts.Repositories"
};

PrintUsings(usings);

var keyType = de?.GetKeyType(ctx.TypesManager) ?? "int";

var clrDeps = (repo
	.GetUsedServices(ctx) ?? Array.Empty<UsedService>())
	.Where(s => s != null)
	.OrderBy(s => s.VariableName)
	.ToArray();

Write("\r\nnamespace ");
Write(ToStringHelper.ToStringWithCulture(ns));
Write("\r\n{\r\n    /// <summary>\r\n    /// Repository for <see cref=\"");
Write(ToStringHelper.ToStringWithCulture(repositoryName));
Write("\"/> objects\r\n    /// </summary>\r\n    public abstract class ");
Write(ToStringHelper.ToStringWithCulture(repositoryName));
Write(" : ");
Write(ToStringHelper.ToStringWithCulture(de != null && de.HasClassicId ? "Classic" : string.Empty));
Write("EntityRepository<");
Write(ToStringHelper.ToStringWithCulture(dataType));
Write(", ");
Write(ToStringHelper.ToStringWithCulture(keyType));
Write(", IApiDbContext>\r\n    {\r\n        /// <summary>\r\n        /// Ctor\r\n        /// </summary>\r\n        protected ");
Write(ToStringHelper.ToStringWithCulture(repositoryName));
Write("(");
DependencyExtensions.PrintConstructorDependencyParameters(this, clrDeps, "", true);
Write(") \r\n            :base(context)\r\n        {\r\n");
DependencyExtensions.PrintClrConstructorInitDependencies(this, clrDeps, "            ");
Write("\r\n        }\r\n\r\n");
DependencyExtensions.PrintClrDependencyProperties(this, clrDeps, "        ", "protected ", null);
Write("\r\n");

if (dataDe != null && !dataDe.HasClassicId) 
{ 
	//NOTE: Filter null key fields
    var keyFields = dataDe.Key?.Fields;
    string keyCondition = keyFields != null && keyFields.Any(p => p != null)
        ? string.Join(" && ", keyFields.Where(p => p != null).Select(p => KeyFieldCondition(p, dataCodeName)))
        : "true";

    Write("\r\n        /// <inheritdoc />\r\n        public override ");
    Write(ToStringHelper.ToStringWithCulture(dataType));
    Write(" GetByKey(");
    Write(ToStringHelper.ToStringWithCulture(keyType));
    Write(" key)\r\n        {\r\n            return Set().FirstOrDefault(entity => ");
    Write(ToStringHelper.ToStringWithCulture(keyCondition));
    Write(");\r\n        }\r\n");
}

if (hasFileLinks) 
{
    Write("        /// <inheritdoc />\r\n        public override IQueryable<");
    Write(ToStringHelper.ToStringWithCulture(dataType));
    Write("> Set(bool securedSelect = true, QuickFilter quickFilter = null)\r\n        {\r\n            return base.Set(securedSelect, quickFilter)");
    foreach (var link in fileLinks ?? Array.Empty<IObjectPropertyExport>())
    {
        Write("\r\n                .Include(o => o.");
        Write(ToStringHelper.ToStringWithCulture(link.CodeName));
        Write(")");
    }
    Write(";\r\n        }\r\n        \r\n        /// <inheritdoc />\r\n        public override ");
    Write(ToStringHelper.ToStringWithCulture(dataType));
    Write(" Create(");
    Write(ToStringHelper.ToStringWithCulture(dataType));
    Write(" obj)\r\n        {\r\n\r\n");

    foreach (var link in fileLinks ?? Array.Empty<IObjectPropertyExport>())
    {
	    var linkCodeName = link.CodeName;
	    var notNullTypeFlag = link.DatabaseField?.Nullable ?? false ? "null" : "0";

        Write("            #region ");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write("\r\n            obj.FileLink_");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = ");
        Write(ToStringHelper.ToStringWithCulture(notNullTypeFlag));
        Write(";\r\n            if (obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" == null || string.IsNullOrEmpty(obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(".UploadLink))\r\n            {\r\n                obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = null;\r\n            }\r\n            else\r\n            {\r\n                obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(".Id = 0;\r\n                obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = FileLinkRepository.Create(obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(");\r\n            }\r\n            #endregion\r\n");
    }

    Write("            return base.Create(obj);\r\n        }\r\n\r\n        /// <inheritdoc />\r\n        public override ");
    Write(ToStringHelper.ToStringWithCulture(dataType));
    Write(" Update(");
    Write(ToStringHelper.ToStringWithCulture(dataType));
    Write(" obj)\r\n        {\r\n            var dbObj = GetByKey(obj.GetKey());\r\n            //NOTE: Handle File links\r\n");

    foreach (var link in fileLinks ?? Array.Empty<IObjectPropertyExport>())
    {
	    var linkCodeName = link.CodeName;
	    var notNullTypeFlag = link.DatabaseField?.Nullable ?? false ? "null" : "0";

        Write("            #region ");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write("\r\n            if (obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" == null)\r\n            {\r\n                dbObj.FileLink_");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = obj.FileLink_");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = ");
        Write(ToStringHelper.ToStringWithCulture(notNullTypeFlag));
        Write(";\r\n                dbObj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = null;\r\n            }\r\n            else if (obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(".Id == 0)\r\n            {\r\n                if (string.IsNullOrEmpty(obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(".UploadLink))\r\n                {\r\n                    throw new Exception(\"Trying add file link with empty upload link\");\r\n                }\r\n\r\n                obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(".Id = 0;\r\n                dbObj.FileLink_");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = obj.FileLink_");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = 0;\r\n                obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = dbObj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = FileLinkRepository.Create(obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(");\r\n            }\r\n            else\r\n            {\r\n                obj.FileLink_");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = dbObj.FileLink_");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(";\r\n                obj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(" = dbObj.");
        Write(ToStringHelper.ToStringWithCulture(linkCodeName));
        Write(";\r\n            }\r\n            #endregion\r\n");
    }

    Write("            return base.Update(obj);\r\n        }\r\n");
}

Write("    \r\n    }\r\n}");
return GenerationEnvironment.ToString();
}

private static string KeyFieldCondition(SolveLix.CodeCruiser.Data.DataObjects.PlainDataObjectProperty p, string dataCodeName) =>
    $"entity.{GuardKeyMember(p.CodeName, dataCodeName)} == key.{p.CodeName}";

private static string GuardKeyMember(string memberCodeName, string dataCodeName)
    => string.Equals(memberCodeName, dataCodeName, StringComparison.Ordinal)
        ? memberCodeName + "Value"
        : memberCodeName;
}
}
