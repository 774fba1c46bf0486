/*
 * Declares one expression syntax, named by ExpressionType, that can check an expression string
 * against a data object, global contexts and a type manager, and translate it to C#. The interface
 * carries the ResolveDependency attribute with the singleton lifetime value.
 */
using System.Collections.Generic;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IExpressionTranslator
    {
        ExpressionType ExpressionType { get; }

        ExpressionValidationResult Validate(string origin, IDataObject obj, IEnumerable<IGlobalContext> contexts, IDataTypeManager typesManager);

        /// <summary>
        /// Returns the C# text and, through the out parameter usedContexts, a set of global
        /// contexts alongside it.
        /// </summary>
        string TranslateToCSharp(string origin, IDataObject obj, IEnumerable<IGlobalContext> contexts, IDataTypeManager typesManager, string parameterName, out IEnumerable<IGlobalContext> usedContexts);
    }
}
