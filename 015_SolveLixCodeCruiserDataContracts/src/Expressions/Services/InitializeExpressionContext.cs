using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Services
{
    public class InitializeExpressionContext
    {
        /// <summary>
        /// selectManyOrigin and parameterName default to "Origin" and "o".
        /// </summary>
        public InitializeExpressionContext(IFieldExpressionProcessor processor,
            IDataTypeManager typeManager,
            IEnumerable<IGlobalContext> contexts,
            bool selectManyMode, string selectManyOrigin = "Origin", string parameterName = "o")
        {
            Processor = processor;
            TypeManager = typeManager;
            Contexts = contexts;
            SelectManyMode = selectManyMode;
            SelectManyOrigin = selectManyOrigin;
            ParameterName = parameterName;
        }

        /// <summary>
        /// Tells whether the expression is built for a select-many sub collection named by
        /// SelectManyOrigin.
        /// </summary>
        public bool SelectManyMode { get; }

        /// <summary>
        /// The origin of the sub collection being used for select many.
        /// </summary>
        public string SelectManyOrigin { get; }

        /// <summary>
        /// The type manager for this expression execution.
        /// </summary>
        public IDataTypeManager TypeManager { get; }

        /// <summary>
        /// The collection of available contexts.
        /// </summary>
        public IEnumerable<IGlobalContext> Contexts { get; }

        /// <summary>
        ///  The parameter name to use when initializing the expression context builder instance.
        /// </summary>
        public string ParameterName { get; }

        /// <summary>
        /// Processor instance that should be used in any recursive calls.
        /// </summary>
        public IFieldExpressionProcessor Processor { get; }
    }
}
