/*
 * Builds the web controller description for a server action service, named after the service in
 * Pascal case plus "Controller" and routed by the service's route name. GetControllerMethods takes
 * each non-private implementation and gets its Do method from the service. It pairs that method
 * with a controller signature whose return type and parameters depend on how the parameters are
 * sent. Plain parameters become ordinary arguments. Content parameters become one [FromBody]
 * argument: either the single parameter or a generated content class.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class ServerActionImplementationServiceControllerExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        public ServerActionImplementationServiceControllerExport(Server.ServerActionImplementationServiceExport service)
            : base($"{service.Data.Name.ToPascalCase()}Controller")
        {
            Service = service;

            Route = service.Data.RouteName;
        }

        public Server.ServerActionImplementationServiceExport Service { get; }

        public string Route { get; }

        public IEnumerable<Server.ControllerMethodExport> GetControllerMethods(IExportDataTypeManager manager)
        {
            // Private implementations are skipped here whatever the service's own setting is. The
            // result is lazy, so the manager is used only when it is enumerated.
            return Service.Implementations.Where(i=> !i.IsPrivate()).Select(i => Service.GetDoMethod(i, manager)).Select(method => new Server.ControllerMethodExport(method, GetControllerMethod(method.Export, manager)));
        }

        private MethodSignature<Server.ServerActionImplementationExport> GetControllerMethod(Server.ServerActionImplementationExport data, IExportDataTypeManager typesManager)
        {
            // This is checked first because the return type and parameter helpers both dereference
            // the manager.
            if (typesManager is null)
            {
                throw new System.ArgumentNullException(nameof(typesManager));
            }

            // ToArray gives the signature a fixed list instead of a re-runnable iterator.
            return new MethodSignature<Server.ServerActionImplementationExport>
            {
                Data = data,
                Name = data.CodeName,
                ReturnDataType = GetControllerReturnType(data, typesManager),
                Description = data.Description,
                Parameters = GetControllerParameters(data, typesManager).ToArray()
            };
        }

        private static DataTypeHandle GetControllerReturnType(Server.ServerActionImplementationExport data, IExportDataTypeManager typesManager)
        {
            var type = data.GetReturnType(typesManager);
            // A type whose code name contains "<Report>" is replaced by IActionResult. Otherwise,
            // file parameters or nested file content wrap the type in Task, so a string return
            // becomes Task<string>.
            if (typesManager.GetTypeCodeName(type).Contains("<Report>"))
            {
                type = typesManager.Manager.GetHandle(typesManager.GetOrAddAdvancedDataType("IActionResult"), false, false);
            }
            else
            {
                if (data.ActionParameters.HasFilesParameters || data.ActionParameters.HasFileContent(typesManager))
                {
                    type = typesManager.Manager.GetHandle(typesManager.GetOrAddAdvancedDataType("Task", type), false, false);
                }
            }

            return type;
        }

        private static IEnumerable<MethodSignatureParameter> GetControllerParameters(Server.ServerActionImplementationExport implementation, IExportDataTypeManager typesManager)
        {
            // Every Action parameter that is neither body content nor file data becomes a plain
            // argument first, in declaration order.
            foreach (var parameter in implementation.Data.Parameters.Where(p => p.Usage.HasFlag(ActionParameterUsingType.Action) && !p.SendAsContent && !p.IsFileData()))
            {
                yield return new MethodSignatureParameter
                {
                    Data = parameter,
                    Name = parameter.CodeName,
                    Description = parameter.Description,
                    DataType = parameter.GetDataType(typesManager.Manager),
                    UsingType = parameter.Usage
                };
            }

            // A body argument is added only when some non-file parameter is content and no file
            // parameter exists.
            if (implementation.ActionParameters.HasDataContent && !implementation.ActionParameters.HasFilesParameters)
            {
                // When any non-file parameter holds file data, no body argument is emitted; this
                // is the same condition that makes the return type a Task.
                if (implementation.ActionParameters.HasFileContent(typesManager))
                {
                    yield break;
                }
                
                // Two or more content parameters merge into one body argument typed by the content
                // class name, for example OrdersSaveContent.
                if (implementation.ActionParameters.HasMultipleParameterContent)
                {
                    yield return new MethodSignatureParameter
                    {
                        Name = "content",
                        Description = "Action content",
                        ForceDataTypeCodeName = implementation.ContentClassCodeName,
                        Attribute = "[FromBody]",
                        UsingType = ActionParameterUsingType.Action
                    };
                }
                else
                {
                    // Exactly one content parameter can match here, because file parameters were
                    // excluded above, so First finds it and passes it as the body with its own
                    // type.
                    var parameter = implementation.Data.Parameters.First(p => p.Usage.HasFlag(ActionParameterUsingType.Action) && p.SendAsContent);
                    yield return new MethodSignatureParameter
                    {
                        Data = parameter,
                        Name = parameter.CodeName,
                        Description = parameter.Description,
                        DataType = parameter.GetDataType(typesManager.Manager),
                        Attribute = "[FromBody]",
                        UsingType = parameter.Usage
                    };
                }
            }
        }

        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager) => Service.GetUsedDataTypes(typesManager);
    }
}
