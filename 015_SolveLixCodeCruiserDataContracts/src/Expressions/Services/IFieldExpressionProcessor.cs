/*
 * Validates an expression string or produces its C# text against a data object, contexts and type
 * manager. Unlike IExpressionTranslator, which exposes its own syntax, it takes the syntax as an
 * ExpressionType argument. It carries the singleton ResolveDependency attribute.
 */
using System.Collections.Generic;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Services
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IFieldExpressionProcessor
    {
        ExpressionValidationResult ValidateExpression(string origin, IDataObject obj, IEnumerable<IGlobalContext> contexts, IDataTypeManager typesManager, ExpressionType expressionType);
        string GetExpression(string origin, IDataObject obj, IEnumerable<IGlobalContext> contexts, IDataTypeManager typesManager, string paramName, ExpressionType expressionType, out IEnumerable<IGlobalContext> usedContexts);
    }
}
