/*
 * Carries the outcome of resolving a dotted placeholder path: a failure message, a chain of data
 * object properties, or a global context with one of its properties. Each public constructor fills
 * one of these and leaves the others null.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.FieldExtraction;

using Contexts;

public sealed class PlaceHolderExtractResult
{
    #region Construction

    public PlaceHolderExtractResult(string path, string message)
        : this(path, null, null, null, message)
    {
    }

    public PlaceHolderExtractResult(string path, IDataObjectProperty[] properties)
        : this(path, properties, null, null, null)
    {
    }

    public PlaceHolderExtractResult(string path, IGlobalContext context, IGlobalContextProperty contextProperty)
        : this(path, null, context, contextProperty, null)
    {
    }

    private PlaceHolderExtractResult(string path, IDataObjectProperty[] properties, IGlobalContext context, IGlobalContextProperty contextProperty, string message)
    {
        Path = path;
        Properties = properties;
        Context = context;
        ContextProperty = contextProperty;
        Message = message;
    }

    #endregion Construction

    #region Properties

    public IDataObjectProperty[] Properties { get; }

    public IGlobalContext Context { get; }

    public IGlobalContextProperty ContextProperty { get; }

    public string Path { get; }

    public string Message { get; }

    /// <summary>
    /// Validity depends only on Message, so a result built from properties or from a context is
    /// valid and an error result is not. IsContext and IsDataObjectProperty tell the two success
    /// kinds apart.
    /// </summary>
    public bool IsValid => string.IsNullOrEmpty(Message);

    public bool IsContext => ContextProperty != null;

    public bool IsDataObjectProperty => Properties != null;

    #endregion Properties
}
