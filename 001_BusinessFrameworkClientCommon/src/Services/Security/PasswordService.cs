using BusinessFramework.Client.Contracts.Services.Security;

namespace BusinessFramework.Client.Common.Services.Security
{
	/// <summary>
	/// Accepts any password that is not blank; the server applies its own rules when it is set.
	/// </summary>
	public sealed class PasswordService : IPasswordService
	{
		public bool IsValidPassword(string password, out string validationError)
		{
			validationError = string.IsNullOrWhiteSpace(password) ? "The password must not be empty." : null;
			return validationError == null;
		}
	}
}
