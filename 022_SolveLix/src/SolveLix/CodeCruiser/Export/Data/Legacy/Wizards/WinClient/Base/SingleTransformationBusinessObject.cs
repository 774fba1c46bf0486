/*
 * Export base for an object rendered by one template: it looks up the template pack registered for
 * T and the platform in the context, builds a template for itself and writes the transformed text
 * to the stream.
 */
using System.IO;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;


namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base
{
	[System.Serializable]
	public abstract class SingleTransformationBusinessObject<T> : NotifyBusinessObject where T : class
	{
		protected ITransformation GetCreateTemplate(ITransformationContext context, IPlatform platform)
		{
			var templatePackOrg = context.Templates.GetTemplatePack<T>(platform);
			// A missing pack is raised as an error instead of producing an empty export.
			if (templatePackOrg == null)
			{
				throw new System.Exception("Template pack for " + typeof(T) + " is not registered");
			}
			// this as T passes null when the derived class is not a T.
			return templatePackOrg.CreateTemplate(this as T, context);
		}

		public string TransformToCreateScript(ITransformationContext context, IPlatform platform)
		{
			return GetCreateTemplate(context, platform).TransformText();
		}

		#region IExportData Members

		public override void Export(Stream stream, ITransformationContext context, IPlatform platform)
		{
			var script = TransformToCreateScript(context, platform);
			ExportHelper.SaveGeneratedText(stream, script);
		}

		public override void Export(Stream stream, ITransformationContext context, IPlatform platform, IPlatform sqlPlatform)
		{
			// Both overloads write the same text whatever sqlPlatform is.
			Export(stream, context, platform);
		}

		#endregion
	}
}
