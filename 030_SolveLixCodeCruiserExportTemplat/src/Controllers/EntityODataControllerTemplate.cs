using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Controllers;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers
{
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class EntityODataControllerTemplate : BaseTransformation<EntityODataControllerExport>
    {
        public override string TransformText()
        {
            PrintUsings("System.Linq", "Microsoft.AspNetCore.OData.Query", "BusinessFramework.WebAPI.Common.Controllers", "BusinessFramework.WebAPI.Common.Request", "{0}.Contracts", "{0}.WebAPI.Contracts", "{0}.WebAPI.Contracts.Repositories");

            var keyType = ScriptObject.Data.GetKeyType(Context.TypesManager);
            var entitiesNamespace = string.Format(Context.Usings.Entities ?? "{0}.WebAPI.Contracts.DataObjects", Context.NamespacePrefix);
            var repositoryNamespace = string.Format("{0}.WebAPI.Contracts.Repositories", Context.NamespacePrefix);
            var entityName = $"global::{entitiesNamespace}.{ScriptObject.EntityName}";
            var repositoryName = $"global::{repositoryNamespace}.I{ScriptObject.EntityName}Repository";

            Write("\r\nnamespace ");
            Write(ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write(";\r\n\r\n/// <summary>\r\n///     Controls <see cref=\"");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.EntityName));
            Write("\" /> objects\r\n/// </summary>\r\npublic sealed class ");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write("(\r\n    ");
            Write(ToStringHelper.ToStringWithCulture(repositoryName));
            Write(" _repository,\r\n    IRequestStorageInitializer _requestInitializer,\r\n    ISecurityService _securityService) \r\n    : AbstractODataController<");
            Write(ToStringHelper.ToStringWithCulture(entityName));
            Write(", ");
            Write(ToStringHelper.ToStringWithCulture(keyType));
            Write(", ");
            Write(ToStringHelper.ToStringWithCulture(repositoryName));
            Write(", ISecurityService>(_repository, _requestInitializer, _securityService)\r\n{\r\n    /// <summary>\r\n    /// Get all <see cref=\"");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.EntityName));
            Write("\"/> objects\r\n    /// </summary>\r\n    /// <returns></returns>\r\n    [RestrictedEnableQuery]\r\n    public IQueryable<");
            Write(ToStringHelper.ToStringWithCulture(entityName));
            Write("> Get()\r\n    {\r\n        ");
            Write(ToStringHelper.ToStringWithCulture(Context.Security.ThrowInternalForbiddenException(ScriptObject.Security, SecurityPermission.Read)));
            Write("\r\n        return InternalGet();\r\n    }\r\n\r\n    /// <summary>\r\n    /// Get <see cref=\"");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.EntityName));
            Write("\"/> object by key\r\n    /// </summary>        \r\n    [RestrictedEnableQuery]\r\n    public IActionResult Get(");
            Write(ToStringHelper.ToStringWithCulture(keyType));
            Write(" key)\r\n    {\r\n        ");
            Write(ToStringHelper.ToStringWithCulture(Context.Security.ThrowInternalForbiddenException(ScriptObject.Security, SecurityPermission.Read)));
            Write("\r\n        var data = Repository.GetByKey(key);\r\n        return data == null ? (IActionResult) NotFound() : Ok(data);            \r\n    }\r\n}");
            return GenerationEnvironment.ToString();
        }
    }
}
