using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SolveLix.Services.Contracts
{
    /// <summary>
    /// The user's account on the product's server.
    /// </summary>
    public interface ISignInService
    {
        bool Enabled { get; }

        bool IsSignedIn { get; }

        string Login { get; }

        string Password { get; }

        /// <summary>
        /// Asks for the credentials unless signed in; false when the user gives up.
        /// </summary>
        bool SignIn();

        /// <summary>
        /// Ends the session and forgets the saved password.
        /// </summary>
        void SignOut();

        /// <summary>
        /// Signs in with the saved credentials on a background thread.
        /// </summary>
        void SignInAsync();

        /// <summary>
        /// Sends the request with the session's credentials; a relative URI is taken against the
        /// server root.
        /// </summary>
        Task<HttpResponseMessage> SendAuthenticatedAsync(HttpRequestMessage request, CancellationToken cancellationToken = default);

        bool TryGetDashboardUrl(out string dashboardUrl);

        /// <summary>
        /// The signed-in user's plan, balance and entitlements; false when not signed in or the
        /// server gave no status.
        /// </summary>
        bool TryGetTariffStatus(out TariffStatus status);

        /// <summary>
        /// Asks the server whether the signed-in user may run this export; false, with the
        /// server's message, when it refuses or no one is signed in.
        /// </summary>
        bool TryAuthorizeExport(string operationId, string exportType, out string authorizationId, out string message);

        /// <summary>
        /// Reports the end of an authorized export and whether it succeeded.
        /// </summary>
        void CompleteExport(string authorizationId, string operationId, string exportType, bool succeeded);

        /// <summary>
        /// Charges the tokens of an AI generation; false when the charge could not be made.
        /// </summary>
        bool TryChargeDesktopGeneration(int totalEntityPropertyCount, int? buildTaskId, out DesktopGenerationChargeResult result);

        /// <summary>
        /// Registers the archive of an AI generation as the project's build task; false when the
        /// server did not take it.
        /// </summary>
        bool TryRegisterDesktopGenerationArtifact(string archiveFilePath, string solutionName, out DesktopGenerationArtifactResult result);
    }
}
