/*
 * Reports whether the application runs as a ClickOnce network deployment and, if it does, reads
 * the product name from the description element of its deployment manifest. ProductName stays null
 * when the application is not deployed or when the element or the attribute is absent.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using BusinessFramework.Client.Contracts.Services;

namespace BusinessFramework.Client.Common.Services
{
	public class DeploymentManifestService : IDeploymentManifestService
	{
		public DeploymentManifestService()
		{
			IsApplicationDeployed = System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed;
			if (!IsApplicationDeployed)
				return;

			using (var memoryStream = new MemoryStream(AppDomain.CurrentDomain.ActivationContext.DeploymentManifestBytes))
			using (var textReader = new XmlTextReader(memoryStream) { XmlResolver = null })
			{
				// Matching on local names ignores the manifest's XML namespace.
				var descriptionElement = XDocument.Load(textReader).Root?
					.Elements().FirstOrDefault(e => e.Name.LocalName == "description");
				if (descriptionElement == null) return;

				var productAttribute = descriptionElement.Attributes()
					.FirstOrDefault(a => a.Name.LocalName == "product");

				ProductName = productAttribute?.Value;
			}
		}

		public string ProductName { get; }

		public bool IsApplicationDeployed { get; }
	}
}
