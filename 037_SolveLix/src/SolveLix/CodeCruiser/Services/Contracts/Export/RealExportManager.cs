/*
 * Writes one generated file to disk per ExportFile call, creating its folder when needed and, in
 * template-preparation mode, placing delete markers on newly created folders or files. Each call
 * takes the target path and exporter from the transformation context, skips an existing file
 * unless overwriting is allowed, and streams the exporter's output into the file. Trace must be
 * set before a call that writes, because the progress line uses it without a null check.
 */
using System;
using System.IO;
using SolveLix.Common;
using SolveLix.Common.Logging;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public class RealExportManager : IExportManager
    {
        /// <summary>
        /// Passed as the last argument to each file's Export call, next to Platform.
        /// </summary>
        private readonly IPlatform _sqlPlatform;

        public RealExportManager(string exportPath, IPlatform platform, IPlatform sqlPlatform,
            bool prepareExportTemplate)
        {
            _sqlPlatform = sqlPlatform;
            ExportPath = exportPath;
            Platform = platform;
            PrepareExportTemplate = prepareExportTemplate;
        }

        public ITrace Trace { get; set; }

        private string ExportPath { get; }
        public IPlatform Platform { get; }
        public bool PrepareExportTemplate { get; }

        public bool ExportFile(ITransformationContext context)
        {
            var filePath = context.ExportFilePath;

            // False means skipped: the file exists and its exporter does not allow overwriting;
            // nothing on disk is touched.
            if (File.Exists(filePath) && context.ExportFile.OverrideExisted == false)
                return false;

            try
            {
                // GetDirectoryName gives null for a root path; the empty string then skips folder
                // creation below.
                var folderPath = Path.GetDirectoryName(context.ExportFilePath) ?? string.Empty;

                if (!string.IsNullOrEmpty(folderPath) && !Directory.Exists(folderPath))
                {
                    var topDirectory = new DirectoryInfo(folderPath);

                    // Walks up to the nearest existing ancestor before creating, to know which
                    // levels will be new. E.g. for C:\out\a\b with only C:\out present,
                    // topDirectory ends at C:\out.
                    if (PrepareExportTemplate)
                        while (!topDirectory.Exists && topDirectory.Parent != null)
                            topDirectory = topDirectory.Parent;

                    Directory.CreateDirectory(folderPath);

                    // Marks each folder from the target upward, stopping before that ancestor: in
                    // the example C:\out\a\b and C:\out\a get markers, C:\out does not.
                    if (PrepareExportTemplate)
                        for (var directory = new DirectoryInfo(folderPath);
                             directory != null && (topDirectory == null || topDirectory.FullName != directory.FullName);
                             directory = directory.Parent)
                            PrepareTemplateOriginHelper.CreateDeleteMarker(directory.FullName);
                }

                // Written before the file is opened, so a failed write still leaves this line in
                // the trace.
                Trace.WriteLine($"Exporting '{PathHelper.EvaluateRelativePath(ExportPath, filePath)}'");

                // FileMode.Create truncates an existing file, so an allowed overwrite replaces its
                // whole content.
                using (var stream = new FileStream(filePath, FileMode.Create))
                {
                    context.ExportFile.Export(stream, context, Platform, _sqlPlatform);
                }


                if (PrepareExportTemplate)
                {
                    // The exported file itself is marked only when its folder has no .delete file.
                    var markerPath = Path.Combine(folderPath, ".delete");
                    var markerExists = File.Exists(markerPath);
                    if (!markerExists)
                    {
                        PrepareTemplateOriginHelper.CreateDeleteMarker(filePath);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Trace is null-checked here since it may be unset; every failure, whether folder,
                // write or marker, reaches the caller as InvalidOperationException carrying the
                // file path.
                Trace?.WriteLine($"Export failed for '{filePath}': {ex}");
                throw new InvalidOperationException($"Export failed for '{filePath}'. See inner exception for details.", ex);
            }
        }
    }
}
