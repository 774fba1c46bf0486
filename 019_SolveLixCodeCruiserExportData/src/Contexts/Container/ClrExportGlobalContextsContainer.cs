using SolveLix.CodeCruiser.Export.Data.Contexts.Container;

namespace SolveLix.CodeCruiser.Export.Data.Contexts.Container
{
    using SolveLix.CodeCruiser.Data.Contracts.Contexts;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using System.Collections.Generic;

    #region Summary
    /// <summary>
    /// Represents a base clr export global contexts container implementation.
    /// </summary>
    #endregion
    public abstract class ClrExportGlobalContextsContainer : ExportGlobalContextsContainer
    {
        #region Constructor

        #region Summary
        /// <summary>
        /// Create a new export global contexts container instance.
        /// </summary>
        /// <param name="usings">The common usings containing common namespaces.</param>
        /// <param name="contexts">The global contexts.</param>
        #endregion
        protected ClrExportGlobalContextsContainer(ICommonUsings usings, IReadOnlyCollection<IGlobalContext> contexts)
            : base(usings, contexts)
        {
        }

        #endregion

        #region Base member overrides

        #region Summary
        /// <summary>
        /// Retrieves the default export clr global context service
        /// </summary>
        /// <param name="context">The global context.</param>
        /// <returns>The used service instance, if any.</returns>
        #endregion
        public override UsedService GetGlobalContextService(IGlobalContext context)
        {
            // Server contexts take the server interface namespaces, all other contexts the client
            // ones; the service is declared with the context's interface type and variable name.
            return new UsedService(context is IServerGlobalContext
                                       ? Usings.ServerGlobalContextInterfaces
                                       : Usings.ClientGlobalContextInterfaces,
                context.InterfaceCodeName, context.VariableCodeName);
        }

        #region Summary
        /// <summary>
        /// Resolves an expression from an instance.
        /// </summary>
        /// <param name="expression">The global context property expression export.</param>
        /// <param name="includeVarInitialization">Determines whether the variable initialization should be includes.</param>
        /// <returns>The resolved expression</returns>
        #endregion
        public override string ResolveExpression(IGlobalContextPropertyExpressionExport expression, bool includeVarInitialization = true)
        {
            // The result already ends with a semicolon, so callers must not add another.
            var code = $"{expression.Context.CodeName}.{expression.Property.CodeName};";

            if (!includeVarInitialization)
            {
                return code;
            }

            // For example, a variable x with context Ctx and property P gives "var x = Ctx.P;".
            return $"var {expression.VariableName} = {code}";
        }

        #endregion
    }
}
