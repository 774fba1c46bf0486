namespace BusinessFramework.Utils.EvaluationEngine.Parser;

/// <summary>
/// Tracks which branch of an IIF is being evaluated, so the unused branch can be skipped.
/// </summary>
public enum IIFShortCircuitState
{
    ShortCircuit_Condition,
    ShortCircuit_True,
    ShortCircuit_False
};

/// <summary>
/// Current lexer mode while scanning an expression.
/// </summary>
public enum ParseState
{
    Parse_State_Operand,
    Parse_State_Operator,
    Parse_State_Quote,
    Parse_State_OperandFunction,
    Parse_State_Comment
}

// ReSharper disable once InconsistentNaming
public enum TokenDataType
{
    /// <summary>
    /// None is the default, meaning no type has been set yet.
    /// </summary>
    None,
    Variable,
    Int,
    Date,
    Double,
    String,
    Boolean,
    /// <summary>
    /// Null is a distinct data type, not the absence of one.
    /// </summary>
    Null
}

public enum TokenType
{
    Operand,
    // ReSharper disable once InconsistentNaming
    Operand_Function_Start,
    Open_Parenthesis,
    Close_Parenthesis,
    // ReSharper disable once InconsistentNaming
    Operand_Function_Stop,
    // ReSharper disable once InconsistentNaming
    Operand_Function_Delimiter,
    Operator,
    /// <summary>
    /// Name spelled as is; renaming changes the public enum member.
    /// </summary>
    Assignemt_Start,
    Assignment_Stop
}
