/*
 * Contract for a check that returns a boolean and a message through an out parameter.
 */
using System.Runtime.CompilerServices;

namespace BusinessFramework.Client.Contracts.Services
{
    public interface IAuthorizedValidation
    {
        bool Validate(out string message);
    }
}
