using System.Collections.Generic;

namespace BusinessFramework.Utils.EvaluationEngine.Parser;

/// <summary>
/// One token of a parsed expression.
/// </summary>
public sealed class TokenItem
{
    public string TokenName { get; set; }
    public TokenType TokenType { get; set; }
    public TokenDataType TokenDataType { get; set; }
}

/// <summary>
/// Tokens in expression order, e.g. the parameters of a function.
/// </summary>
public sealed class TokenItems : List<TokenItem>
{
}
