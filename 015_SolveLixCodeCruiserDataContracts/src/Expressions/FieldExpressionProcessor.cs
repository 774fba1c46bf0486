/*
 * Sends validation and C# translation of field expressions to the translator registered for the
 * requested expression type. The injected translators are copied into an array once, in the
 * constructor, and every call searches it.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public class FieldExpressionProcessor : IFieldExpressionProcessor
    {
        private readonly IExpressionTranslator[] _translators;

        public FieldExpressionProcessor(IEnumerable<IExpressionTranslator> translators)
        {
            // Materialized once, so a lazy sequence is enumerated only here.
            _translators = translators.ToArray();
        }

        public ExpressionValidationResult ValidateExpression(string origin, IDataObject obj, IEnumerable<IGlobalContext> contexts, IDataTypeManager typesManager,
            ExpressionType expressionType)
        {
            return GetTranslator(expressionType).Validate(origin, obj, contexts, typesManager);
        }

        public string GetExpression(string origin, IDataObject obj, IEnumerable<IGlobalContext> contexts, IDataTypeManager typesManager, string paramName, ExpressionType expressionType,
            out IEnumerable<IGlobalContext> usedContexts)
        {
            // The translator reports which of the given contexts the expression used through
            // usedContexts.
            return GetTranslator(expressionType).TranslateToCSharp(origin, obj, contexts, typesManager, paramName, out usedContexts);
        }

        private IExpressionTranslator GetTranslator(ExpressionType expressionType)
        {
            // If no translator matches, First throws InvalidOperationException; if several match,
            // the first in injection order wins.
            return _translators.First(p => p.ExpressionType == expressionType);
        }
    }
}
