namespace BusinessFramework.Utils.EvaluationEngine.Evaluate;

/// <summary>
/// State handed to a function strategy while an expression is evaluated.
/// </summary>
public sealed class FunctionEvaluationContext
{
}
