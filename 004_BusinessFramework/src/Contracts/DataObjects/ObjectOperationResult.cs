/*
 * Result of a create, update or delete on an object, carrying the object and its validation
 * results. The parameterless constructor starts with an empty validation array; the other
 * constructor stores the params array as given.
 */
using BusinessFramework.Contracts.Validation;

namespace BusinessFramework.Contracts.DataObjects;

public class ObjectOperationResult<TObj>
{
    public ObjectOperationResult()
    {
        ValidationResults = System.Array.Empty<ValidationResult>();
    }

    public ObjectOperationResult(
        ObjectOperationType type,
        TObj Object,
        params ValidationResult[] validationResults)
    {
        Type = type;
        this.Object = Object;
        ValidationResults = validationResults;
    }

    public ObjectOperationType Type { get; set; }
    public TObj Object { get; set; }
    public ValidationResult[] ValidationResults { get; set; }
}

public enum ObjectOperationType
{
    None = 0,
    Create = 1,
    Update = 2,
    Delete = 3
}
