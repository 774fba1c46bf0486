/*
 * Finds the projects of a solution copied from a template and records the files each project gets
 * during export. The .sln text is parsed with a regex on first access to Projects; entries that
 * resolve to a standard project, plus folder projects whose folder exists beside the .sln, become
 * RealProjectExport instances. Each project collects the files reported by HandleExportedFile.
 * When the solution is saved, every project already read writes those files into its project file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.ExportContainers
{
    /// <summary>
    /// The solution copied from the template: its standard projects are the .csproj entries of
    /// the .sln named after them, plus the folder projects found beside it. Files applied to the
    /// solution itself go relative to its folder with the web API usings and types.
    /// </summary>
    public sealed class RealSolutionExport : FileContainerRealExport, ISolutionExport
    {
        /// <summary>
        /// Captures the project name (group 1) and its .csproj path relative to the .sln (group 2)
        /// from lines such as Project("{...}") = "WebApi", "WebApi\WebApi.csproj". Multiline lets ^
        /// match at the start of each line of the file.
        /// </summary>
        private static readonly Regex ProjectEntry = new Regex(@"^Project\(""[^""]*""\)\s*=\s*""([^""]+)""\s*,\s*""([^""]+\.csproj)""", RegexOptions.Multiline);

        private readonly IInitializationExportContext _context;
        private readonly IExportManager _exportManager;
        /// <summary>
        /// Stays null until Projects is first read, so the .sln is parsed at most once.
        /// </summary>
        private List<IProjectExport> _projects;

        /// <summary>
        /// Projects are read on first use, once the export has set up security and global
        /// contexts, which they take when created.
        /// </summary>
        public RealSolutionExport(string filePath, IInitializationExportContext context, IExportManager exportManager)
            : base(filePath, context, exportManager, context.GetTypeManager(StandardProjects.WebApi), null, null, context.GetCommonUsings(StandardProjects.WebApi))
        {
            _context = context;
            _exportManager = exportManager;
            NamespacePrefix = context.NamespacePrefix;
        }

        public string NamespacePrefix { get; }

        public IReadOnlyCollection<IProjectExport> Projects => _projects ??= ReadProjects();

        public IProjectExport GetProject(StandardProjects project) => Projects.FirstOrDefault(p => p.StandardProject == project);

        public void Save()
        {
            // Projects that were never read have recorded no exported files, so Save skips them
            // rather than parsing the .sln just to find nothing to write.
            foreach (var project in _projects ?? Enumerable.Empty<IProjectExport>())
            {
                project.Save();
            }
        }

        public override ITransformationContext CreateTransformationContext(ITemplateExportContext context, IExportDataTypeManager typesManager, IExportPermissionsContainer security, IExportGlobalContextsContainer globalContexts, ICommonUsings usings, IExportImportConfiguration exportFile)
        {
            return TransformationContext.Create(context, typesManager, security, globalContexts, usings, exportFile, this, null);
        }

        protected override string GetRelativePath(ITransformationContext context) => PathHelper.EvaluateRelativePath(Dir, context.ExportFilePath);

        private List<IProjectExport> ReadProjects()
        {
            var projects = new List<IProjectExport>();
            foreach (Match entry in ProjectEntry.Matches(File.ReadAllText(FilePath)))
            {
                // Entries whose name maps to no standard project, such as custom or test projects,
                // are ignored.
                var project = this.GetStandardProject(entry.Groups[1].Value);
                if (project != StandardProjects.None)
                {
                    // Solution files store Windows separators; converting them lets Path.Combine
                    // work on any OS, and GetFullPath resolves segments like "..".
                    var path = Path.GetFullPath(Path.Combine(Dir, entry.Groups[2].Value.Replace('\\', Path.DirectorySeparatorChar)));
                    projects.Add(new RealProjectExport(path, project, _context, _exportManager));
                }
            }

            foreach (var project in _context.GetFolderProjects())
            {
                var name = this.GetProjectName(project);
                var folder = Path.Combine(Dir, name);
                if (Directory.Exists(folder))
                {
                    // The path is folder/name with no extension, so RealProjectExport.Save only
                    // rewrites something if a file exists at exactly that path.
                    projects.Add(new RealProjectExport(Path.Combine(folder, name), project, _context, _exportManager));
                }
            }

            return projects;
        }
    }

    /// <summary>
    /// A project of the exported solution. A project file that is not SDK-style gets an item for
    /// each file exported into it when saved; an SDK-style project or a folder takes its files as
    /// they are.
    /// </summary>
    public sealed class RealProjectExport : BaseProjectExport
    {
        private readonly List<(string Path, IExportImportConfiguration File)> _files = new List<(string, IExportImportConfiguration)>();

        public RealProjectExport(string path, StandardProjects standardProject, IInitializationExportContext context, IExportManager exportManager)
            : base(path, standardProject, context, exportManager)
        {
        }

        public override void Save()
        {
            // A missing project file or an empty list leaves the disk untouched.
            if (!File.Exists(FilePath) || _files.Count == 0)
            {
                return;
            }

            var document = XDocument.Load(FilePath, LoadOptions.PreserveWhitespace);
            var root = document.Root;
            // SDK-style projects pick up files by default globs, so explicit items are not needed.
            if (root.Attribute("Sdk") != null)
            {
                return;
            }

            var ns = root.Name.Namespace;
            // Collects every existing Include value case-insensitively. Calling included.Add in
            // the filter also drops repeats within _files, keeping the first. For example, a
            // recorded "models\order.cs" is skipped when "Models\Order.cs" is already listed.
            var included = new HashSet<string>(root.Descendants().Select(e => (string)e.Attribute("Include")).Where(i => i != null), System.StringComparer.OrdinalIgnoreCase);
            var group = new XElement(ns + "ItemGroup");
            foreach (var (path, file) in _files.Where(f => included.Add(f.Path)))
            {
                // The item type becomes the element name (for example Compile), and each metadata
                // pair becomes a child element.
                group.Add(new XElement(ns + file.ProjectItemType.ToString(), new XAttribute("Include", path),
                    file.MetaInformation.ToEnumerable().Select(m => new XElement(ns + m.Key, m.Value))));
            }

            // The file is rewritten only when at least one new item was added.
            if (group.HasElements)
            {
                root.Add(group);
                document.Save(FilePath);
            }
        }

        protected override void HandleExportedFile(string relativePath, ITransformationContext context, bool result)
        {
            // Only successful exports with a project item type are recorded; a path may be added
            // more than once, and Save removes the repeats.
            if (result && context.ExportFile.ProjectItemType != ProjectItemTypes.None)
            {
                _files.Add((relativePath, context.ExportFile));
            }
        }
    }
}
