/*
 * Stores a solution as separate files under the root's project folder. Reading first learns the
 * database platform, which decides the converters. It then fills a holder module with permissions,
 * groups and each Part folder's artifacts, keyed by file name and given their ids from the
 * dbMappings files. Finally the module file takes the holder's lists and after-read hooks run.
 * Writing mirrors this, with before-write hooks, cleared and rewritten folders, and cleanup in a
 * finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Agents;
using SolveLix.CodeCruiser.Data.Connections;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Controls;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Data.FileStorages;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Notifiers;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Contexts;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters.ObjHierarchy;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.ProjectFiles;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Data.Workflows;
using SolveLix.Common;
using SolveLix.Common.Serialization;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.DatatypeSystem.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject;

/// <summary>
/// YAML project: a solution root folder holding ".project" with one file per artifact
/// (module.yml, dataObjects/Customer.yml, screens/Sales.yml, ...) and the resources. Files hold
/// JSON, which is valid YAML; older YAML files are still read. Everything is written to disk by
/// Save; nothing is kept in a temporary copy.
/// </summary>
public sealed class SolutionSerializationJsonProject : SolutionSerialization
{
    /// <summary>
    /// These are base names. GetFilePath puts them under the project folder and appends the
    /// format's extension.
    /// </summary>
    private const string HeaderFile = "header";
    private const string SolutionSettingsFile = "solution";
    private const string ModuleSettingsFile = "module.settings";
    private const string ModuleFile = "module";
    private const string PermissionsFile = "permissions";
    private const string ToolbarFile = "toolbar";
    private const string EntityGroupsFile = "entityGroups";
    private const string FieldGroupsFile = "fieldGroups";
    private const string DbMappingsFolder = "dbMappings";

    /// <summary>
    /// Artifact folders in reading order: a list is read after every list its items link to by
    /// name (formats, storages and permissions before entities, entities before queries, ...).
    /// </summary>
    private static readonly Part[] Parts =
    [
        new("formats", typeof(ValueFormatting), m => m.GetTreeItemList<ValueFormatting>()),
        new("controls", typeof(Control), m => m.GetTreeItemList<Control>()),
        new("connections/database", typeof(DatabaseConnection), m => m.GetTreeItemList<Contracts.Connections.IDatabaseConnection>()),
        new("connections/azure", typeof(AzureConnection), m => m.GetTreeItemList<Contracts.Connections.IAzureConnection>()),
        new("fileStorages", typeof(FileStorage), m => m.GetTreeItemList<Contracts.FileStorages.IFileStorage>()),
        new("notifiers", typeof(Notifier), m => m.GetTreeItemList<Contracts.Notifiers.INotifier>()),
        new(@"types\enums", typeof(EnumType), m => m.GetTreeItemList<EnumType>()),
        new(@"types\custom", typeof(CustomType), m => m.GetTreeItemList<CustomType>()),
        new("dataObjects", typeof(DataObject), m => m.GetTreeItemList<DataObject>()),
        new("dataObjects.external", typeof(ExternalSourceDataObject), m => m.GetTreeItemList<ExternalSourceDataObject>()),
        new("dataQueries", typeof(DataQuery), m => m.GetTreeItemList<DataQuery>()),
        new("services/client", typeof(ClientActionImplementationService), m => m.GetTreeItemList<ClientActionImplementationService>()),
        new("services/server", typeof(ServerActionImplementationService), m => m.GetTreeItemList<ServerActionImplementationService>()),
        new("contexts/client", typeof(ClientGlobalContext), m => m.GetTreeItemList<ClientGlobalContext>()),
        new("contexts/server", typeof(ServerGlobalContext), m => m.GetTreeItemList<ServerGlobalContext>()),
        new("wizards", typeof(Wizard), m => m.GetTreeItemList<Wizard>()),
        new("screens", typeof(ScreenGroup), m => m.GetTreeItemList<ScreenGroup>()),
        new("workflows", typeof(WorkflowDefinition), m => m.GetTreeItemList<WorkflowDefinition>()),
        new("agents", typeof(AgentDefinition), m => m.GetTreeItemList<AgentDefinition>()),
    ];

    /// <summary>
    /// One format instance serves every file: its FileExtension decides which files are listed,
    /// deleted and written, and it does all serialization.
    /// </summary>
    private readonly ProjectSerializationJsonContext _format = ProjectSerializationJsonContext.Create(JsonSerializationType.yaml, false);
    /// <summary>
    /// Only SaveInternal reads this. Load and Copy pass null, so those serializers never seed
    /// "src".
    /// </summary>
    private readonly string _migrationPath;

    private SolutionSerializationJsonProject(SolutionSerializationContext context, string solutionPath, string migrationPath)
        : base(context)
    {
        _migrationPath = migrationPath;
        SetSolutionPath(solutionPath);
    }

    /// <summary>
    /// A serializer for a project at solutionPath that need not exist yet; nothing is written
    /// before Save. migrationPath, when given, seeds the "src" folder of the root on first save.
    /// </summary>
    public static SolutionSerialization CreateNew(SolutionSerializationContext context, string solutionPath, string migrationPath = null)
    {
        return new SolutionSerializationJsonProject(context, solutionPath, migrationPath);
    }

    /// <summary>
    /// Opens the project whose root (or ".project" folder) is solutionPath.
    /// </summary>
    /// <exception cref="DirectoryNotFoundException">The path holds no ".project" folder.</exception>
    public static Solution Load(SolutionSerializationContext context, string solutionPath)
    {
        if (string.IsNullOrWhiteSpace(solutionPath)) { throw new ArgumentNullException(nameof(solutionPath)); }

        // The constructor normalizes the path first, so a path that names the project folder
        // itself also works. The existence check is on that folder, not on the root.
        var serialization = new SolutionSerializationJsonProject(context, solutionPath, null);
        if (!Directory.Exists(serialization.ProjectFolder))
        {
            throw new DirectoryNotFoundException("YAML project folder was not found at '" + serialization.ProjectFolder + "'.");
        }

        var solution = new Solution(serialization);
        Solution.HandleBackCompatibility(solution);
        return solution;
    }

    public override SerializationType Type => SerializationType.Json;

    public override bool FileBased => false;

    /// <summary>
    /// The ".project" folder of the root.
    /// </summary>
    public string ProjectFolder => string.IsNullOrEmpty(SolutionPath) ? null : Path.Combine(SolutionPath, SolutionProjectFolderNames.Project);

    /// <summary>
    /// The root is kept; a path naming the ".project" folder itself stands for its parent.
    /// </summary>
    public override void SetSolutionPath(string value)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            // For "C:\Work\Sales\.project\", trimming gives "C:\Work\Sales\.project". The trailing
            // separator has to go, because Path.GetFileName of a path ending in one returns an
            // empty name. The last segment matches, so the root becomes "C:\Work\Sales".
            value = Path.GetFullPath(value.Trim()).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (string.Equals(Path.GetFileName(value), SolutionProjectFolderNames.Project, StringComparison.OrdinalIgnoreCase))
            {
                value = Path.GetDirectoryName(value);
            }
        }

        SolutionPath = value;
        // An empty path keeps the previous name; otherwise the name is the root's last segment,
        // "Sales" in that example.
        SolutionName = string.IsNullOrEmpty(value) ? SolutionName : Path.GetFileName(value);
    }

    public override void SetSolutionName(string value)
    {
        SolutionName = value;
    }

    public override SolutionSerialization Copy()
    {
        // The constructor derives the name from the path, so the name is set afterwards to keep
        // one changed by SetSolutionName.
        var result = new SolutionSerializationJsonProject(Context, SolutionPath, null);
        result.SetSolutionName(SolutionName);
        return result;
    }

    #region Reading

    /// <summary>
    /// A missing file gives a default object, and plain options are enough because these files hold
    /// no model links.
    /// </summary>
    public override SolutionHeader ReadHeader() => ReadFile<SolutionHeader>(HeaderFile, CreatePlainOptions()) ?? new SolutionHeader();

    public override SolutionSettings ReadSettings() => ReadFile<SolutionSettings>(SolutionSettingsFile, CreatePlainOptions()) ?? new SolutionSettings();

    /// <summary>
    /// Lists are read into a holder module in the order of Parts, so links by name find their
    /// targets; module.yml is read last and takes the holder's lists. The after-read hooks run
    /// once everything is in place.
    /// </summary>
    public override Module ReadModule()
    {
        // With no path, or no folder on disk, an empty module is returned rather than an error.
        if (ProjectFolder == null || !Directory.Exists(ProjectFolder))
        {
            return new Module();
        }

        // The holder collects every list as it is read. The options carry a module context built
        // on it, so converters resolve names against items already added.
        var holder = new Module();
        var store = new ProjectFolderStore(ProjectFolder);
        // Read first because CreateOptions adds this platform's converters to every later read.
        var platform = ReadFile<ModuleSettings>(ModuleSettingsFile, CreatePlainOptions())?.DatabasePlatform;
        var options = CreateOptions(holder, platform, null);
        ProjectDatatypeHandlePreregistrar.RegisterKnownHandles(holder, store, _format, options);

        // Only user permissions are written; the system ones come with the default set.
        var permissions = GlobalPermissions.CreateDefault();
        // Stored permissions are appended after the defaults; a missing file adds none.
        permissions.Permissions.AddRange(ReadFile<GlobalPermissions>(PermissionsFile, options)?.Permissions ?? Enumerable.Empty<GlobalPermission>());
        Module.SetGlobalPermissions(holder, permissions);

        holder.DomainEntityGroups.Groups.AddRange(ReadFile<DomainEntityGroups>(EntityGroupsFile, options)?.Groups ?? Enumerable.Empty<Contracts.Domain.IDomainEntityGroup>());
        holder.DomainFieldGroups.Groups.AddRange(ReadFile<DomainFieldGroups>(FieldGroupsFile, options)?.Groups ?? Enumerable.Empty<Contracts.Domain.IDomainFieldGroup>());

        foreach (var part in Parts)
        {
            var list = part.List(holder);
            // Only files directly in the folder are taken, in path order, so a missing folder
            // reads as an empty list.
            foreach (var file in store.EnumerateFiles(part.Folder, "*" + _format.FileExtension, SearchOption.TopDirectoryOnly))
            {
                // Each file gets options carrying its own path. The key is the file name without
                // extension, so dataObjects/Customer plus the extension gets the key "Customer".
                // Every item type must implement IListAsObjectItem, or the cast throws.
                var item = ReadItem(file.Path, part.ItemType, holder, platform);
                ((IListAsObjectItem)item).SetItemKey(Path.GetFileNameWithoutExtension(file.Path));
                // Added at once, so later files in this folder and in later parts can link to it.
                list.Add(item);
            }

            // Ids are applied by item name once the whole folder has been read.
            ApplyDbMappings(part, list, options);
        }

        // The module file is read with the holder as context and its own path as the current file.
        // If it is missing, an empty module is used, which then takes the holder's lists.
        var module = ReadFile<Module>(ModuleFile, CreateOptions(holder, platform, GetFilePath(ModuleFile))) ?? new Module();
        module.CopyFrom(holder);
        Module.SetMainToolbar(module, ReadFile<MainToolbar>(ToolbarFile, options));

        // The hooks run over the returned module's artifacts in Parts order, each item's
        // AfterJsonDeserialization before its CleanUp.
        foreach (var item in GetArtifacts(module).OfType<ICustomJsonSerializable<Module>>())
        {
            item.AfterJsonDeserialization(module, options);
            item.CleanUp();
        }

        return module;
    }

    private object ReadItem(string path, Type type, Module holder, string platform)
    {
        using var stream = File.OpenRead(path);
        // The item type is only known at run time, so the generic Deserialize is called through
        // reflection.
        var read = typeof(ProjectSerializationJsonContext).GetMethod(nameof(ProjectSerializationJsonContext.Deserialize))!.MakeGenericMethod(type);
        try
        {
            return read.Invoke(_format, [stream, CreateOptions(holder, platform, path)]);
        }
        catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
        {
            // Invoke wraps whatever Deserialize throws. The inner exception is rethrown as a
            // JsonException that names the file and keeps the original as its inner exception.
            throw new JsonException($"Cannot read '{path}': {e.InnerException.Message}", e.InnerException);
        }
    }

    private T ReadFile<T>(string name, JsonSerializerOptions options) where T : class
    {
        var path = GetFilePath(name);
        if (path == null || !File.Exists(path))
        {
            return null;
        }

        using var stream = File.OpenRead(path);
        return _format.Deserialize<T>(stream, options);
    }

    #endregion

    #region Writing

    protected override void WriteHeader(SolutionHeader header) => WriteFile(HeaderFile, header, CreatePlainOptions());

    protected override void WriteSettings(SolutionSettings settings) => WriteFile(SolutionSettingsFile, settings, CreatePlainOptions());

    /// <summary>
    /// Each artifact folder is rewritten whole, so artifacts removed from the model lose their
    /// files; other files of the project folder are left alone.
    /// </summary>
    protected override void WriteModule(Module module)
    {
        if (ProjectFolder == null)
        {
            return;
        }

        // The platform comes from the default connection, or else from the first data object whose
        // mapping names one, and is null when neither exists. Storing its name lets ReadModule
        // load the same converters.
        var platform = (module.DefaultConnection?.Settings?.Platform ?? module.DataObjects.Select(o => o.DatabaseMapping?.Platform).FirstOrDefault(p => p != null))?.Name;
        WriteFile(ModuleSettingsFile, new ModuleSettings { DatabasePlatform = platform }, CreatePlainOptions());

        // Materialized once, so the same items get BeforeJsonSerialization and, in the finally
        // block, CleanUp even when a write throws.
        var artifacts = GetArtifacts(module).ToArray();
        foreach (var item in artifacts.OfType<ICustomJsonSerializable<Module>>())
        {
            item.BeforeJsonSerialization(module);
        }

        try
        {
            var options = CreateOptions(module, platform, null);
            WriteFile(PermissionsFile, module.GlobalPermissions, options);
            WriteFile(EntityGroupsFile, module.DomainEntityGroups, options);
            WriteFile(FieldGroupsFile, module.DomainFieldGroups, options);
            WriteFile(ToolbarFile, module.MainToolbar, options);

            foreach (var part in Parts)
            {
                var folder = Path.Combine(ProjectFolder, NormalizeSeparators(part.Folder));
                // Existing files with this extension are deleted first, which removes the files of
                // renamed or removed artifacts; files with other extensions stay.
                ClearArtifactFolder(folder);
                foreach (ITreeItemModel item in part.List(module))
                {
                    // Two items whose names normalize alike share one path, and because
                    // File.Create truncates, the later item's file is the one kept.
                    var path = Path.Combine(folder, PathHelper.NormalizeFileName(item.Name) + _format.FileExtension);
                    using var stream = File.Create(path);
                    _format.Serialize(stream, (object)item, CreateOptions(module, platform, path));
                }
            }

            WriteFile(ModuleFile, module, CreateOptions(module, platform, GetFilePath(ModuleFile)));
            WriteDbMappings(module);
        }
        finally
        {
            foreach (var item in artifacts.OfType<ICustomJsonSerializable<Module>>())
            {
                item.CleanUp();
            }
        }
    }

    /// <summary>
    /// Guids are kept apart from the artifacts: one map per folder, by artifact name, of the
    /// artifact's id and the ids of its parts (fields, actions, permissions). Entity maps are read
    /// before the entities too, so datatype handles resolve whatever order the files load in.
    /// </summary>
    private void WriteDbMappings(Module module)
    {
        foreach (var part in Parts)
        {
            // Nameless items are skipped and names are grouped ignoring case, so of "Customer" and
            // "customer" only the first item's ids are stored. Within an item, a repeated key
            // keeps its first id, and every part gets a file, even with an empty map.
            var map = part.List(module).OfType<ITreeItemModel>().Where(i => i is IDbMappedObject && !string.IsNullOrEmpty(i.Name))
                .GroupBy(i => i.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => ((IDbMappedObject)g.First()).GetDbMappings().GroupBy(m => m.Key).ToDictionary(m => m.Key, m => m.First().Value));
            WriteFile(GetDbMappingsFile(part), map, CreatePlainOptions());
        }
    }

    /// <summary>
    /// An artifact without a stored map gets new ids.
    /// </summary>
    private void ApplyDbMappings(Part part, IList list, JsonSerializerOptions options)
    {
        // A missing map file gives an empty map. Any item that is nameless or absent from the map
        // gets an empty list.
        var map = ReadFile<Dictionary<string, Dictionary<string, Guid>>>(GetDbMappingsFile(part), CreatePlainOptions()) ?? [];
        foreach (var item in list.OfType<ITreeItemModel>().Where(i => i is IDbMappedObject))
        {
            var mappings = item.Name != null && map.TryGetValue(item.Name, out var found) ? found.ToList() : [];
            ((IDbMappedObject)item).SetDbMappings(mappings);
        }
    }

    /// <summary>
    /// Backslashes become slashes before normalizing, so "types\enums" is passed as "types/enums".
    /// The result is placed under dbMappings inside the project folder.
    /// </summary>
    private static string GetDbMappingsFile(Part part) => DbMappingsFolder + "/" + PathHelper.NormalizeFileName(part.Folder.Replace('\\', '/'));

    private void WriteFile<T>(string name, T value, JsonSerializerOptions options)
    {
        var path = GetFilePath(name);
        if (path == null)
        {
            return;
        }

        // The directory is created first because side files such as the id maps live in a
        // subfolder; an existing file is truncated.
        PathHelper.CreateDirectory(Path.GetDirectoryName(path));
        using var stream = File.Create(path);
        _format.Serialize(stream, value, options);
    }

    private void ClearArtifactFolder(string folder)
    {
        // Created first so that a first save can list files in it and write into it.
        PathHelper.CreateDirectory(folder);
        foreach (var file in Directory.GetFiles(folder, "*" + _format.FileExtension, SearchOption.TopDirectoryOnly))
        {
            File.Delete(file);
        }
    }

    /// <summary>
    /// Nothing is buffered, because WriteModule and the resource methods write to disk directly.
    /// </summary>
    protected override void Flush()
    {
    }

    /// <summary>
    /// Files are already on disk; a first save of a new project also seeds "src" from the
    /// migration folder when one was given.
    /// </summary>
    protected override bool SaveInternal()
    {
        if (string.IsNullOrEmpty(SolutionPath))
        {
            return false;
        }

        var source = Path.Combine(SolutionPath, SolutionProjectFolderNames.Source);
        // Seeding happens only while "src" does not exist, so it is never copied over once
        // created; a missing migration folder is ignored.
        if (!string.IsNullOrWhiteSpace(_migrationPath) && Directory.Exists(_migrationPath) && !Directory.Exists(source))
        {
            CopyDirectory(_migrationPath, source);
        }

        return true;
    }

    private static void CopyDirectory(string from, string to)
    {
        // The directory tree is built before copying, and the root is created separately for a
        // source with no subfolders. File.Copy does not overwrite, which holds here since the
        // target did not exist.
        foreach (var directory in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
        {
            Directory.CreateDirectory(Path.Combine(to, Path.GetRelativePath(from, directory)));
        }

        Directory.CreateDirectory(to);
        foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            File.Copy(file, Path.Combine(to, Path.GetRelativePath(from, file)));
        }
    }

    #endregion

    #region Resources

    /// <summary>
    /// Stored under the project folder in the group's resource folder, by bare file name.
    /// </summary>
    public override ResFileLink SaveResource(string fileName, Stream stream)
    {
        // Any folder part of fileName is dropped and the group comes from the extension, so
        // "img/logo.png" is stored as the group folder plus "/logo.png". An existing file of that
        // name is replaced.
        var name = Path.GetFileName(fileName);
        var relative = SerializationHelper.GetResourceSubFolder(ResourceGroupHelper.GetResourceGroupByFileExtension(name)) + "/" + name;
        var path = GetResourcePath(relative);
        PathHelper.CreateDirectory(Path.GetDirectoryName(path));
        using (var target = File.Create(path))
        {
            stream.CopyTo(target);
        }

        return new ResFileLink(relative);
    }

    public override Stream ReadResource(ResFileLink link)
    {
        var path = GetResourcePath(link.File);
        return File.Exists(path) ? File.OpenRead(path) : null;
    }

    public override bool RemoveResource(ResFileLink link)
    {
        var path = GetResourcePath(link.File);
        if (!File.Exists(path))
        {
            return false;
        }

        File.Delete(path);
        return true;
    }

    public override IEnumerable<ResFileLink> GetResourceLinks(ResourceGroup group)
    {
        // Only files directly in the group folder are listed, as links of the same form that
        // SaveResource returns.
        var folder = SerializationHelper.GetResourceSubFolder(group);
        var path = GetResourcePath(folder);
        return Directory.Exists(path)
            ? Directory.GetFiles(path).Select(f => new ResFileLink(folder + "/" + Path.GetFileName(f))).ToArray()
            : [];
    }

    /// <summary>
    /// The leading '/' is trimmed because Path.Combine returns a rooted second argument on its own,
    /// which would drop the project folder.
    /// </summary>
    private string GetResourcePath(string relative) => Path.Combine(ProjectFolder ?? string.Empty, NormalizeSeparators(relative.TrimStart('/')));

    #endregion

    #region Options

    private string GetFilePath(string name) => ProjectFolder == null ? null : Path.Combine(ProjectFolder, NormalizeSeparators(name) + _format.FileExtension);

    private static string NormalizeSeparators(string path) => path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);

    /// <summary>
    /// A new instance is made each call because CreateOptions adds converters and contexts to it.
    /// Enums are written by name and properties in camel case.
    /// </summary>
    private static JsonSerializerOptions CreatePlainOptions() => new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        Converters = { new JsonStringEnumConverter() }
    };

    /// <summary>
    /// Options for one file: the model converters, the platform's converters and the contexts
    /// the converters read (module links and datatypes, and the current file for side files).
    /// </summary>
    private JsonSerializerOptions CreateOptions(Module module, string platform, string currentFile)
    {
        var options = CreatePlainOptions();
        options.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
        options.Converters.Add(new ActionItemContractJsonConverter());
        options.Converters.Add(ActionItemJsonConverter.Instance);
        options.Converters.Add(new DataObjectPropertyJsonConverter());
        options.Converters.Add(new DataQueryPropertyJsonConverter());
        options.Converters.Add(new InputValueJsonConverter());
        options.Converters.Add(new DetailsControlAppearanceContractJsonConverter());
        options.Converters.Add(new ScreenBlockContractJsonConverter());
        options.Converters.Add(new ScreenItemContractJsonConverter());
        options.Converters.Add(new WizardItemContractJsonConverter());
        // Platform converters are added only when a context with a switcher offers a platform of
        // exactly this name.
        var databasePlatform = Context?.DatabasePlatformSwitcher?.AvaliablePlatforms.FirstOrDefault(p => p.Name == platform);
        if (databasePlatform != null)
        {
            foreach (var converter in Context.DatabasePlatformSwitcher.Get(databasePlatform).JsonConverters)
            {
                options.Converters.Add(converter);
            }
        }

        // One module context answers for the module, permission and datatype interfaces. The file
        // context's flag is set only when a current file is given.
        var moduleContext = new ModuleSerializationContext(module);
        options.AddSerializationContext<IModuleSerializationContext, IPermissionsSerializationContext, IDataTypesSerializationContext>(moduleContext);
        var fileContext = new CurrentFileSerializationContext(currentFile, currentFile != null);
        options.AddSerializationContext<ICurrentFileSerializationContext, ICurrentFileSerializationContext, ICurrentFileSerializationContext>(fileContext);
        return options;
    }

    #endregion

    private static IEnumerable<object> GetArtifacts(Module module) => Parts.SelectMany(p => p.List(module).Cast<object>());

    /// <summary>
    /// Folder is relative to the project folder with either separator. ItemType drives ReadItem's
    /// generic call, and List gives the list that reading adds to and writing enumerates.
    /// </summary>
    private sealed record Part(string Folder, Type ItemType, Func<Module, IList> List);
}
