/*
 * Signature for a function strategy: takes parameter tokens and a context, and gives back a result
 * token or an error message.
 */
using BusinessFramework.Utils.EvaluationEngine.Evaluate;
using BusinessFramework.Utils.EvaluationEngine.Parser;

namespace BusinessFramework.Utils.EvaluationEngine.Functions;

public delegate bool FuncStrategyDelegate(TokenItems parameters, FunctionEvaluationContext context, out TokenItem result, out string errorMsg);
