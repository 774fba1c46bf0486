/*
 * Wraps one action-implementation service and its exported implementations so that method
 * signatures can be generated from them. Each implementation yields three method exports by
 * default: do, can-execute clause and confirm message. Each export is built from a signature whose
 * parameters are filtered by one usage flag. Used data types and used services are gathered across
 * all implementations. Subclasses must decide which methods have an implementation, and they may
 * override the method list or rename methods through HandleName.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations
{
    /// <summary>
    /// The constraints tie the three type arguments together: the export type must wrap the same
    /// TActionImplementation that the service type holds.
    /// </summary>
    public abstract class ActionImplementationServiceExport<TActionImplementationExport, TActionImplementation, TService> :
        NamedTextTransformExportData, IActionImplementationServiceExport
        where TActionImplementationExport : ActionImplementationExport<TActionImplementation>
        where TActionImplementation : ActionImplementation
        where TService : ActionImplementationService<TActionImplementation>
    {
        /// <summary>
        /// Subclasses decide per method whether generated code gets a body; the base class never
        /// calls this itself.
        /// </summary>
        public abstract bool IsMethodHasImplementation(IActionImplementationMethodExport method);

        /// <summary>
        /// A parameter is kept when its Usage shares any flag bit with the filter, so one parameter
        /// can appear in several signatures. For example, a parameter whose Usage includes both the
        /// Action and Clause bits shows up in the do and can-execute signatures. The Select is
        /// lazy, and GetMethodSignature materializes it with ToArray.
        /// </summary>
        protected static IEnumerable<MethodSignatureParameter> GetParameters(TActionImplementationExport implementation, IExportDataTypeManager manager, ActionParameterUsingType parameterFilter)
        {
            return implementation.Data.Parameters.Where(p => (p.Usage & parameterFilter) != 0).Select(p => new MethodSignatureParameter
            {
                Data = p,
                Name = p.CodeName,
                Description = p.Description,
                DataType = p.DataType,
                UsingType = p.Usage,
            });
        }

        /// <summary>
        /// The generated name defaults to the service's CodeName.
        /// </summary>
        protected ActionImplementationServiceExport(TService service, TActionImplementationExport[] implementations, bool includePrivate, bool isServerService)
            : this(service, implementations, service.CodeName, includePrivate, isServerService)
        {
        }

        /// <summary>
        /// Arguments are stored as given, with no null checks. The name goes to the base class as
        /// the export's display name.
        /// </summary>
        protected ActionImplementationServiceExport(TService service, TActionImplementationExport[] implementations, string name, bool includePrivate, bool isServerService)
            : base(name)
        {
            Data = service;
            Implementations = implementations;
            IncludePrivate = includePrivate;
            IsServerService = isServerService;
        }

        public bool IsServerService { get; }

        public TService Data { get; }

        public bool IncludePrivate { get; }

        /// <summary>
        /// Exposes the typed service through the non-generic interface.
        /// </summary>
        IActionImplementationService IActionImplementationServiceExport.Data => Data;

        public TActionImplementationExport[] Implementations { get; }

        /// <summary>
        /// Flattens the per-implementation method lists in implementation order. The base
        /// GetMethods overload ignores includePrivate; only overrides can use it.
        /// </summary>
        public IEnumerable<IActionImplementationMethodExport> GetMethods(IExportDataTypeManager manager, bool includePrivate)
        {
            return Implementations.SelectMany(i => GetMethods(i, manager, includePrivate));
        }

        /// <summary>
        /// This is a lazy iterator, so every enumeration builds new export objects. The order is
        /// do, can-execute, then confirm message.
        /// </summary>
        public virtual IEnumerable<ActionImplementationMethodExport<TActionImplementation, TActionImplementationExport>> GetMethods(TActionImplementationExport implementation,
            IExportDataTypeManager typesManager, bool includePrivate)
        {
            yield return GetDoMethod(implementation, typesManager);
            yield return GetCanExecuteClauseMethod(implementation, typesManager);
            yield return GetConfirmMessageMethod(implementation, typesManager);
        }

        /// <summary>
        /// There is no deduplication here, unlike GetUsedServices, so a type used by several
        /// implementations appears several times.
        /// </summary>
        public virtual IEnumerable<DatatypeSystem.Contracts.DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            return Implementations.SelectMany(i => i.GetUsedDataTypes(typesManager));
        }

        protected ActionImplementationGetConfirmMessageMethodExport<TActionImplementation, TActionImplementationExport> GetConfirmMessageMethod(
            TActionImplementationExport implementation, IExportDataTypeManager typesManager)
        {
            return new ActionImplementationGetConfirmMessageMethodExport<TActionImplementation, TActionImplementationExport>(
                GetMethodSignature(implementation, typesManager, ActionParameterUsingType.Message));
        }

        protected ActionImplementationCanExecuteClauseMethodExport<TActionImplementation, TActionImplementationExport> GetCanExecuteClauseMethod(
            TActionImplementationExport implementation, IExportDataTypeManager typesManager)
        {
            return new ActionImplementationCanExecuteClauseMethodExport<TActionImplementation, TActionImplementationExport>(
                GetMethodSignature(implementation, typesManager, ActionParameterUsingType.Clause));
        }

        public ActionImplementationDoMethodExport<TActionImplementation, TActionImplementationExport> GetDoMethod(TActionImplementationExport implementation,
            IExportDataTypeManager typesManager)
        {
            return new ActionImplementationDoMethodExport<TActionImplementation, TActionImplementationExport>(
                GetMethodSignature(implementation, typesManager, ActionParameterUsingType.Action));
        }

        /// <summary>
        /// All three signatures of one implementation share its name, description and return type;
        /// only the parameter list differs by filter.
        /// </summary>
        protected MethodSignature<TActionImplementationExport> GetMethodSignature(TActionImplementationExport implementation,
            IExportDataTypeManager manager, ActionParameterUsingType parameterFilter)
        {
            return new MethodSignature<TActionImplementationExport>
            {
                Data = implementation,
                Name = HandleName(implementation.CodeName),
                ReturnDataType = implementation.GetReturnType(manager),
                Description = implementation.Description,
                Parameters = GetParameters(implementation, manager, parameterFilter).ToArray(),
            };
        }

        /// <summary>
        /// This is the hook for subclasses to change generated method names. By default the
        /// CodeName is used unchanged.
        /// </summary>
        protected virtual string HandleName(string codeName) => codeName;

        /// <summary>
        /// Distinct depends on UsedService's equality, so duplicates are removed only as far as
        /// that equality recognises them.
        /// </summary>
        public virtual IEnumerable<UsedService> GetUsedServices(ITransformationExpressionContext context)
        {
            return Implementations.SelectMany(i => i.GetUsedServices(context)).Distinct();
        }
    }
}
