/*
 * Rewrites a stored expression for export and records, as named variables, each distinct
 * permission set and global context property the expression refers to. It also lists the services
 * a DataFilter XML expression depends on. A private context wraps the caller's left and right link
 * handlers, so each permission or context condition met during rewriting is replaced by a
 * generated variable name and remembered without duplicates. GetExpression builds that context,
 * runs the factory's transform with the wrapped handlers, and only then reads the collected
 * variables. GetDataFilterUsedServices reuses the same wrapped handlers only to classify operands,
 * and leaves the filter unchanged.
 */
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.Common.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.Common.Expressions
{
    /// <summary>
    /// Represents expression context of permissions item.
    /// </summary>
    /// <param name="VariableName">Name of permissions variable</param>
    /// <param name="Permissions">Permissions.</param>
    public sealed class PermissionExpressionExport : IPermissionExpressionExport
    {
        /// <summary>
        /// Keeps the passed array reference as is; it is neither copied nor checked for null.
        /// </summary>
        public PermissionExpressionExport(
            string variableName,
            Permission[] permissions)
        {
            this.VariableName = variableName;
            this.Permissions = permissions;
        }

        /// <inheritdoc/>
        public string VariableName { get; private set; }

        /// <inheritdoc/>
        public Permission[] Permissions { get; private set; }
    }

    /// <summary>
    /// Represents expression context of global context property item.
    /// </summary>
    public sealed class GlobalContextPropertyExpressionExport : IGlobalContextPropertyExpressionExport
    {
        /// <summary>
        /// Context and property are kept by reference, and the collecting context later matches
        /// lookups against them with reference equality.
        /// </summary>
        public GlobalContextPropertyExpressionExport(
            string variableName,
            IGlobalContext context,
            IGlobalContextProperty property)
        {
            this.Context = context;
            this.Property = property;
            this.VariableName = variableName;
        }

        /// <inheritdoc/>
        public string VariableName { get; private set; }

        /// <inheritdoc/>
        public IGlobalContext Context { get; set; }

        /// <inheritdoc/>
        public IGlobalContextProperty Property { get; set; }
    }

    /// <summary>
    /// Represents result of transforming expression into datafilter-compatible expression.
    /// </summary>
    public sealed class ExpressionVariablesExport
    {
        /// <summary>
        /// Null arguments become empty arrays, so consumers can enumerate both properties without
        /// null checks; GetExpression relies on this for its result on empty input.
        /// </summary>
        public ExpressionVariablesExport(
            PermissionExpressionExport[] permissions = null,
            GlobalContextPropertyExpressionExport[] globalContextProperties = null)
        {
            this.Permissions = permissions ?? Array.Empty<PermissionExpressionExport>();
            this.GlobalContextProperties = globalContextProperties ?? Array.Empty<GlobalContextPropertyExpressionExport>();
        }

        /// <summary>
        /// Gets permissions expression context.
        /// </summary>
        public PermissionExpressionExport[] Permissions { get; private set; }

        /// <summary>
        /// Gets all encountered global context properties environment.
        /// </summary>
        public GlobalContextPropertyExpressionExport[] GlobalContextProperties { get; private set; }
    }

    /// <summary>
    /// Provides extensions for working with expressions during export.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Holds the mutable state of one transformation: both lists grow as the wrapped handlers
        /// run, and each public method creates a fresh instance, so numbering restarts at zero for
        /// every expression.
        /// </summary>
        private sealed class ExpressionVariablesContext
        {
            private readonly List<GlobalContextPropertyExpressionExport> _globalContextProperties;
            private readonly List<PermissionExpressionExport> _permissions;

            public ExpressionVariablesContext(
                ITransformationExpressionContext context,
                Func<string, ExpressionLink> leftHandler,
                Func<string, ExpressionLink> rightLinkHandler)
            {
                var permissionContainer = context.Security;
                var gcontexts = context.GlobalContexts.Contexts;

                _permissions = new List<PermissionExpressionExport>();
                _globalContextProperties = new List<GlobalContextPropertyExpressionExport>();

                // Shared by both sides, so a context and property pair referenced on the left and
                // on the right resolves to one variable. The lookup uses == on interface types,
                // which is reference equality, so distinct instances get separate variables.
                Func<IGlobalContext, IGlobalContextProperty, string> contextConditionHandler =
                    (gcontext, gproperty) =>
                        {
                            var gcpe = _globalContextProperties.FirstOrDefault(pf => pf.Context == gcontext && pf.Property == gproperty);
                            if (gcpe == null)
                            {
                                // The index is the list count before adding, so the first pair
                                // becomes contextCond0 and the second distinct pair contextCond1,
                                // while a repeat of the first returns contextCond0 again.
                                gcpe = new GlobalContextPropertyExpressionExport(
                                    "contextCond" + _globalContextProperties.Count, gcontext, gproperty);
                                _globalContextProperties.Add(gcpe);
                            }

                            return gcpe.VariableName;
                        };

                // A null handler falls back to Links.Default before it is wrapped.
                leftHandler = leftHandler ?? Links.Default;
                // The left side is wrapped for permissions first and then for global contexts. The
                // right side is wrapped only for global contexts, so the permission callback below
                // is reached only through left operands.
                this.LeftHandler = leftHandler
                    .PermissionsJsonOrRuntime(
                        permissionContainer,
                        (permissions) =>
                            {
                                // Sorting by Guid makes the match independent of order:
                                // permissions {B, A} and {A, B} both become [A, B], compare equal
                                // item by item, and share one secCond variable.
                                var sortedPermissions = permissions.OrderBy(p => p.Guid).ToArray();
                                var pe = _permissions.FirstOrDefault(pf => pf.Permissions.EqualsByItems(sortedPermissions));
                                if (pe == null)
                                {
                                    // Uses the same numbering as context variables: secCond0,
                                    // secCond1 and so on, in the order the sets are first seen.
                                    pe = new PermissionExpressionExport("secCond" + _permissions.Count, sortedPermissions);
                                    _permissions.Add(pe);
                                }

                                return pe.VariableName;
                            })
                    .GlobalContextsJsonOrRuntime(gcontexts, contextConditionHandler);

                rightLinkHandler = rightLinkHandler ?? Links.Default;
                this.RightLinkHandler = rightLinkHandler
                    .GlobalContextsJsonOrRuntime(gcontexts, contextConditionHandler);
            }

            public Func<string, ExpressionLink> RightLinkHandler { get; private set; }

            public Func<string, ExpressionLink> LeftHandler { get; private set; }

            /// <summary>
            /// Gets the variables.
            /// </summary>
            /// <returns>Variables</returns>
            public ExpressionVariablesExport GetVariables()
            {
                return new ExpressionVariablesExport(
                    this._permissions.ToArray(),
                    this._globalContextProperties.ToArray());
            }
        }

        /// <summary>
        /// Gets transformed expression with additional variables used.
        /// </summary>
        /// <param name="expressionContextFactory">Context factory used to transform expression strings to export expression strings.</param>
        /// <param name="expression">Source expression.</param>
        /// <param name="context">Transformation export expression context.</param>
        /// <param name="leftHandler">Handles left hand side link of expression conditions.</param>
        /// <param name="rightLinkHandler">Handles right hand side links of expression conditions.</param>
        /// <returns>Transformed export expression</returns>
        public static string GetExpression(
            this IExpressionContextFactory expressionContextFactory,
            string expression,
            ITransformationExpressionContext context,
            Func<string, ExpressionLink> leftHandler,
            Func<string, ExpressionLink> rightLinkHandler)
            => expressionContextFactory.GetExpression(
                expression, context, leftHandler, rightLinkHandler, out _);

        /// <summary>
        /// Gets transformed expression with additional variables used.
        /// </summary>
        /// <param name="expressionContextFactory">Context factory used to transform expression strings to export expression strings.</param>
        /// <param name="expression">Source expression.</param>
        /// <param name="context">Transformation export expression context.</param>
        /// <param name="leftHandler">Handles left hand side link of expression conditions.</param>
        /// <param name="rightLinkHandler">Handles right hand side links of expression conditions.</param>
        /// <param name="variables">Variables used in resulting expression</param>
        /// <returns>Transformed export expression</returns>
        public static string GetExpression(
            this IExpressionContextFactory expressionContextFactory,
            string expression,
            ITransformationExpressionContext context,
            Func<string, ExpressionLink> leftHandler,
            Func<string, ExpressionLink> rightLinkHandler,
            out ExpressionVariablesExport variables)
        {
            // Null, empty or whitespace-only input short-circuits: the result is null, the
            // variables are empty arrays, and neither the handlers nor the factory are called.
            if (string.IsNullOrWhiteSpace(expression))
            {
                variables = new ExpressionVariablesExport(null, null);
                return null;
            }

            var varContext = new ExpressionVariablesContext(context, leftHandler, rightLinkHandler);

            // ApplyToExpression calls the wrapped handlers while it rewrites the expression, and
            // those calls are what fill the variable lists.
            var encodedField = expressionContextFactory
                .Create(varContext.LeftHandler, varContext.RightLinkHandler)
                .ApplyToExpression(context.TypesManager.Manager, expression);

            // Must come after the transform, or the lists would still be empty. GetVariables
            // copies the lists into new arrays.
            variables = varContext.GetVariables();
            return encodedField;
        }

        /// <summary>
        /// Gets the collection of global context services used withing DataFilter-expression.
        /// </summary>
        /// <param name="context">Transformation context</param>
        /// <param name="expression">DataFilter expression</param>
        /// <returns>Collection of all used services.</returns>
        public static IEnumerable<UsedService> GetDataFilterUsedServices(
            this ITransformationExpressionContext context,
            string expression)
        {
            // This is an iterator, so nothing below, including XML parsing, runs until the result
            // is enumerated, and any parsing exception surfaces at enumeration. Null or empty
            // input yields nothing, while whitespace-only input goes on to parsing.
            if (string.IsNullOrEmpty(expression))
            {
                yield break;
            }

            // No caller handlers are passed, so both sides use Links.Default, wrapped the same way
            // as in GetExpression.
            var varContext = new ExpressionVariablesContext(context, null, null);

            var filterSet = expression.FromXmlString();
            var useSecurity = false;
            var contexts = new List<IGlobalContext>();
            // Each operand is returned unchanged; the remap serves only to visit every left
            // operand and classify its link. The variable lists inside varContext fill as a side
            // effect but are not read here.
            filterSet.RemapLeftOperands((filterValue) =>
            {
                var link = varContext.LeftHandler(filterValue);
                // Permission links only set a flag, so the permission service is yielded at most
                // once however many there are.
                if (link is PermissionsExpressionLink)
                {
                    useSecurity = true;
                }

                // The Contains check keeps contexts distinct, in the order they are first met,
                // with left operands visited before right ones.
                if (link is GlobalContextPropertyExpressionLink gclink
                    && !contexts.Contains(gclink.Context))
                {
                    contexts.Add(gclink.Context);
                }

                return filterValue;
            });

            // Right operands are checked only for global context links, matching how the right
            // handler is wrapped.
            filterSet.RemapRightOperands((filterValue) =>
            {
                var link = varContext.RightLinkHandler(filterValue);

                if (link is GlobalContextPropertyExpressionLink gclink
                    && !contexts.Contains(gclink.Context))
                {
                    contexts.Add(gclink.Context);
                }

                return filterValue;
            });

            // Output order is the permission service first, if any permission condition was found,
            // then one service per distinct context. Example: left operands with a permission and
            // context X, and right operands with X and Y, yield the permission service, then X's
            // service, then Y's.
            if (useSecurity)
            {
                yield return context.Security.PermissionService;
            }

            foreach (var gclink in contexts)
            {
                // Each service is looked up through the global contexts container only when this
                // item is enumerated.
                yield return context.GlobalContexts.GetGlobalContextService(gclink);
            }
        }
    }
}
