/*
 * Turns an entity's file-storage path template into a C# string-concatenation expression. It
 * delegates to the expression processor held by the initialize context. The processor also reports
 * the global contexts the path draws on. Callers that don't need those contexts use the short
 * overload.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;

namespace SolveLix.CodeCruiser.Export.Data.FileStorage
{
    public static class FileStoragePathExpressionExtensions
    {
        public static string GetFileStorageFileSystemPathPostfixExpression(this IDataObject entity, string path, InitializeExpressionContext context)
        {
            // The short form discards the list of used contexts.
            return entity.GetFileStorageFileSystemPathPostfixExpression(path, context, out _);
        }

        /// <summary>
        /// Translates a storage path with field placeholders into a C# string expression over the
        /// entity; an empty path gives null.
        /// </summary>
        public static string GetFileStorageFileSystemPathPostfixExpression(this IDataObject entity, string path, InitializeExpressionContext context, out IEnumerable<IGlobalContext> usedContexts)
        {
            // The out parameter must be set before the early return, so it starts as null and
            // stays null for an empty path.
            usedContexts = null;
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // The context supplies the known contexts, the type manager and the parameter name
            // that stands for the entity in the generated code.
            return context.Processor.GetExpression(path, entity, context.Contexts, context.TypeManager, context.ParameterName, ExpressionType.StringConcatenation, out usedContexts);
        }
    }
}
