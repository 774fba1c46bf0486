/*
 * Copies template and package folders to a destination. Packages skip the given excludes.
 * Templates take parameters, a copy performer factory and excluded relative directories, with
 * origin preparation off by default.
 */
using System.Collections.Generic;
using TemplateBuilder;

namespace SolveLix.CodeCruiser.Export.Data.Services
{
	public interface ISolutionExportTemplateService
	{
		void CopyPackages(string destination, IEnumerable<string> excludes);

		void CopyTemplate(string destination,
			Dictionary<string, string> parameters,
			ICopyPerformerFactory copyPerformerFactory,
			string[] excludedRelativeDirectories,
			bool prepareTemplateOrigin = false);

		string TemplatePath { get; }
		string PackagesPath { get; }
	}
}
