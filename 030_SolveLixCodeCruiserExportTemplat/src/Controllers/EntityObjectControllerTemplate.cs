using System;
using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Controllers;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers
{
    using System;
    
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class EntityObjectControllerTemplate : BaseTransformation<EntityControllerExport>
    {
        public override string TransformText()
        {
            PrintUsings("System.Linq", "System.Net", "System.Net.Http", "System.Threading.Tasks", "BusinessFramework.WebAPI.Common.Controllers", "BusinessFramework.WebAPI.Common.Request", "BusinessFramework.WebAPI.Common.Security", "BusinessFramework.WebAPI.Contracts.Data", "BusinessFramework.WebAPI.Contracts.Files.Storage", "BusinessFramework.WebAPI.Contracts.Validation", "BusinessFramework.WebAPI.Contracts.Services", "{0}.Contracts", "{0}.WebAPI.Contracts", "{0}.WebAPI.Contracts.Repositories");

            var keyType = ScriptObject.Data.GetKeyType(Context.TypesManager);
            var entitiesNamespace = string.Format(Context.Usings.Entities ?? "{0}.WebAPI.Contracts.DataObjects", Context.NamespacePrefix);
            var repositoryNamespace = string.Format("{0}.WebAPI.Contracts.Repositories", Context.NamespacePrefix);
            var entityName = $"global::{entitiesNamespace}.{ScriptObject.EntityName}";
            var repositoryName = $"global::{repositoryNamespace}.I{ScriptObject.EntityName}Repository";
            var domainActionsObjectName = ResolveDomainActionObjectName(ScriptObject.EntityName);

            Write("\r\nnamespace ");
            Write(ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write(";\r\n/// <summary>\r\n///     Controls <see cref=\"");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.EntityName));
            Write("\" /> objects\r\n/// </summary>\r\n[ResolveDependency]\r\n[Route(\"api/[controller]\")]\r\npublic sealed class ");
            Write(ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write("(\r\n    ");
            Write(ToStringHelper.ToStringWithCulture(repositoryName));
            Write(" _repository,\r\n    IEntityValidatorFactory _validatorFactory,\r\n    IRequestStorageInitializer _requestInitializer, \r\n    ISecurityService _securityService");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.HasCUDActions ? ",\r\n    IWebApiActionService _webApiActionService" : string.Empty));
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.IsFileContainer ? ",\r\n    IFileStorageSwitcher _fileStorageSwitcher,    \r\nIFileStorageSaveOptionsSwitcher _fileStorageSaveOptionsSwitcher,    \r\nIFileLinkRepository _fileLinkRepository" : string.Empty));
            Write(") \r\n    : ");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.IsFileContainer ? "FileContainer" : string.Empty));
            Write("AbstractApiController<");
            Write(ToStringHelper.ToStringWithCulture(entityName));
            Write(", ");
            Write(ToStringHelper.ToStringWithCulture(keyType));
            Write(", ");
            Write(ToStringHelper.ToStringWithCulture(repositoryName));
            Write(", ISecurityService>(_repository, _validatorFactory, _requestInitializer");
            Write(ToStringHelper.ToStringWithCulture(ScriptObject.IsFileContainer ? ", _fileStorageSwitcher, _fileStorageSaveOptionsSwitcher, _fileLinkRepository" : string.Empty));
            Write(", _securityService)\r\n{\r\n");

            if (ScriptObject.Data.IsPrivate(SecurityPermission.Read) == false)
            {
                Write("\r\n    /// <summary>\r\n    /// Get <see cref=\"");
                Write(ToStringHelper.ToStringWithCulture(ScriptObject.EntityName));
                Write("\"/> object by key\r\n    /// </summary>\r\n    [HttpGet(\"{key}\")]\r\n    public IActionResult GetByKey(");
                Write(ToStringHelper.ToStringWithCulture(keyType));
                Write(" key)\r\n    {\r\n        ");
                Write(ToStringHelper.ToStringWithCulture(Context.Security.GetInternalForbiddenResult(ScriptObject.Security, SecurityPermission.Read)));
                Write("\r\n        return InternalGetByKey(key);\r\n    }\r\n\r\n    /// <summary>\r\n    /// Get all <see cref=\"");
                Write(ToStringHelper.ToStringWithCulture(ScriptObject.EntityName));
                Write("\"/> objects\r\n    /// </summary>\r\n    /// <returns></returns>\r\n    [HttpGet]\r\n    public IActionResult GetAll()\r\n    {\r\n        ");
                Write(ToStringHelper.ToStringWithCulture(Context.Security.GetInternalForbiddenResult(ScriptObject.Security, SecurityPermission.Read)));
                Write("\r\n        return InternalGetAll();\r\n    }\r\n");
            }

            if (ScriptObject.HasAction(SysObjectType.CreateAction))
            {
                Write("    /// <summary>\r\n    /// Create <see cref=\"");
                Write(ToStringHelper.ToStringWithCulture(ScriptObject.EntityName));
                Write("\"/> object\r\n    /// </summary>\r\n    [HttpPost]\r\n    public async global::System.Threading.Tasks.Task<IActionResult> Post()\r\n    {\r\n        ");
                Write(ToStringHelper.ToStringWithCulture(Context.Security.GetInternalForbiddenResult(ScriptObject.Security, SecurityPermission.Create)));
                Write("\r\n        _webApiActionService.SetCurrentAction(DomainActions.Object.");
                Write(ToStringHelper.ToStringWithCulture(domainActionsObjectName));
                Write(".Create);\r\n        return await InternalPostAsync(");
                Write(ToStringHelper.ToStringWithCulture(ScriptObject.Data.Data.HasCustomLogicOnCreate == false ? "true" : string.Empty));
                Write(");\r\n    }\r\n");
            }

            if (ScriptObject.HasAction(SysObjectType.UpdateAction))
            {
                Write("    /// <summary>\r\n    /// Update <see cref=\"");
                Write(ToStringHelper.ToStringWithCulture(ScriptObject.EntityName));
                Write("\"/> object\r\n    /// </summary>\r\n    [HttpPut]\r\n    public async global::System.Threading.Tasks.Task<IActionResult> Put()\r\n    {\r\n        ");
                Write(ToStringHelper.ToStringWithCulture(Context.Security.GetInternalForbiddenResult(ScriptObject.Security, SecurityPermission.Update)));
                Write("\r\n        _webApiActionService.SetCurrentAction(DomainActions.Object.");
                Write(ToStringHelper.ToStringWithCulture(domainActionsObjectName));
                Write(".Update);\r\n        return await InternalPutAsync(");
                Write(ToStringHelper.ToStringWithCulture(ScriptObject.Data.Data.HasCustomLogicOnUpdate == false ? "true" : string.Empty));
                Write(");\r\n    }\r\n");
            }

            if (ScriptObject.HasAction(SysObjectType.DeleteAction))
            {
                Write("    /// <summary>\r\n    /// Delete <see cref=\"");
                Write(ToStringHelper.ToStringWithCulture(ScriptObject.EntityName));
                Write("\"/> object\r\n    /// </summary>\r\n    [HttpDelete]\r\n    public IActionResult Delete(");
                Write(ToStringHelper.ToStringWithCulture(keyType));
                Write(" key)\r\n    {\r\n        ");
                Write(ToStringHelper.ToStringWithCulture(Context.Security.GetInternalForbiddenResult(ScriptObject.Security, SecurityPermission.Delete)));
                Write("\r\n        _webApiActionService.SetCurrentAction(DomainActions.Object.");
                Write(ToStringHelper.ToStringWithCulture(domainActionsObjectName));
                Write(".Delete);\r\n        return InternalDelete(key);\r\n    }\r\n");
            }

            Write("}\r\n");
            return GenerationEnvironment.ToString();
        }

        private static string ResolveDomainActionObjectName(string entityName)
        {
            if (string.Equals(entityName, "Object", StringComparison.Ordinal))
            {
                return $"{entityName}Value";
            }

            return entityName;
        }
    }
}
