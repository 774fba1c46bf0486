/*
 * Contract for an attribute that carries a condition string and a negation flag.
 */
namespace BusinessFramework.Client.Contracts.DataObjects.Attributes
{
    public interface IConditionalAttribute
    {
        string Condition { get; }
        bool Negated { get; }
    }
}
