// Stand-in for System.Deployment.Application.ApplicationDeployment and AppDomain.ActivationContext (.NET Framework
// only). On .NET the ClickOnce launcher passes the deployment to the application in environment variables
// (ClickOnce_IsNetworkDeployed, ClickOnce_UpdateLocation); these members read them.
using System.IO;
using System.Net.Http;

namespace System.Deployment.Application
{
    public static class ApplicationDeployment
    {
        /// <summary>
        /// True when the application was started by ClickOnce.
        /// </summary>
        public static bool IsNetworkDeployed =>
            bool.TryParse(Environment.GetEnvironmentVariable("ClickOnce_IsNetworkDeployed"), out var deployed) && deployed;
    }
}

namespace System
{
    /// <summary>
    /// The deployment the application was activated from.
    /// </summary>
    public sealed class ActivationContext
    {
        /// <summary>
        /// The deployment manifest (.application) at the update location, read from a file path or over HTTP.
        /// </summary>
        public byte[] DeploymentManifestBytes
        {
            get
            {
                var location = Environment.GetEnvironmentVariable("ClickOnce_UpdateLocation")
                    ?? throw new InvalidOperationException("The application was not deployed by ClickOnce.");
                var uri = new Uri(location);
                if (uri.IsFile || uri.IsUnc)
                {
                    return File.ReadAllBytes(uri.LocalPath);
                }

                using var client = new HttpClient();
                return client.GetByteArrayAsync(uri).Result;
            }
        }
    }

    public static class AppDomainActivationContextExtensions
    {
        extension(AppDomain domain)
        {
            public ActivationContext ActivationContext => new ActivationContext();
        }
    }
}
