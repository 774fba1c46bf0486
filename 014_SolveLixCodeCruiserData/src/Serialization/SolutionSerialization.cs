/*
 * Defines a storage-agnostic contract for saving and copying a solution, with factories that pick
 * either a JSON project backend or a binary backend. Save writes the header, settings and module,
 * then calls Flush and SaveInternal. Subclasses supply the actual reads, writes, commit and
 * resource storage. CopyTo moves a solution between backends: it reads from this instance, writes
 * into a freshly created destination that shares the same SolutionSerializationContext, and copies
 * image and icon resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Serialization.Binary;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject;
using SolveLix.Database.Contracts;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data.Serialization;

/// <summary>
/// Groups the platform switcher and confirmation service that every backend receives at
/// construction.
/// </summary>
public sealed class SolutionSerializationContext
{
    public SolutionSerializationContext(IDatabasePlatformSwitcher databasePlatformSwitcher, IConfirmationService confirmationService)
    {
        DatabasePlatformSwitcher = databasePlatformSwitcher;
        ConfirmationService = confirmationService;
    }

    public IDatabasePlatformSwitcher DatabasePlatformSwitcher { get; }

    public IConfirmationService ConfirmationService { get; }
}

public abstract class SolutionSerialization : IDisposable
{
    protected const string TempFolderSubFolder = "CodeCruiser";

    public static SolutionSerialization CopyTo(SolutionSerialization serialization, SerializationType type, string solutionPath, string migrationPath = null)
    {
        // The new destination is given the source's own Context instance, and the caller receives
        // it only after the copy has been flushed and committed.
        var destination = CreateNew(serialization.Context, type, solutionPath, migrationPath);

        serialization.CopyTo(destination);

        return destination;
    }


    public static SolutionSerialization CreateForType(SolutionSerializationContext context, SerializationType type, string solutionPath, string migrationPath = null)
        => CreateNew(context, type, solutionPath, migrationPath);

    public void CopyResourcesTo(SolutionSerialization destination)
    {
        var resourceLinks = GetResourceLinks();

        foreach (var link in resourceLinks)
        {
            using (var stream = ReadResource(link))
            {
                // Only the file-name part of each link's path is passed on to the destination.
                var dest = destination.SaveResource(Path.GetFileName(link.File), stream);
            }
        }
    }

    private static SolutionSerialization CreateNew(SolutionSerializationContext context, SerializationType type, string solutionPath, string migrationPath)
    {
        // Json delegates to the JSON project factory, which also receives the migration path.
        // Binary ignores migrationPath. None and unknown values throw.
        switch (type)
        {
            case SerializationType.Json:
                return SolutionSerializationJsonProject.CreateNew(context, solutionPath, migrationPath);
            case SerializationType.Binary:
                return new SolutionSerializationBinary(context, solutionPath);
            case SerializationType.None:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    public static SerializationType GetTypeFromSolutionPath(string solutionPath)
    {
        var result = SerializationType.Json;

        // Only a ".ccsx" extension, in any letter case, selects Binary. Every other path,
        // including one with no extension, is treated as Json.
        if (Path.GetExtension(solutionPath).Equals(".ccsx", StringComparison.InvariantCultureIgnoreCase)) result = SerializationType.Binary;

        return result;
    }

    protected SolutionSerialization(SolutionSerializationContext context)
    {
        Context = context;
    }
    public abstract SerializationType Type { get; }

    public SolutionSerializationContext Context { get; }

    public string SolutionPath { get; protected set; }

    public string SolutionName { get; protected set; }

    public abstract bool FileBased { get; }

    public abstract void SetSolutionPath(string value);

    public abstract void SetSolutionName(string value);

    public void Save(Solution solution)
    {
        // Flush comes before SaveInternal, the same order CopyTo uses when finishing the
        // destination.
        WriteHeader(new SolutionHeader());
        WriteSettings(solution.Settings);
        WriteModule(solution.Module);
        Flush();
        SaveInternal();
    }

    public void SaveAs(Solution solution)
    {
        // Each resource is stored under its link's full File value before the solution itself is
        // saved.
        foreach (var link in solution.ResourceManager)
        {
            using (var stream = solution.GetResource(link))
            {
                var destinationLink = SaveResource(link.File, stream);
            }
        }

        Save(solution);
    }

    private IEnumerable<ResFileLink> GetResourceLinks()
    {
        // Only Images and Icons are gathered, so the Strings and Misc groups are not part of the
        // resource copy.
        return new ResourceGroup[] { ResourceGroup.Images, ResourceGroup.Icons }.SelectMany(GetResourceLinks);
    }

    public virtual void CopyTo(SolutionSerialization destination)
    {
        // Flushes this source before reading it back.
        Flush();

        SolutionHeader header;

        // A header or settings read that throws is replaced with a new default object, so a source
        // with unreadable parts still copies.
        try
        {
            header = ReadHeader();
        }
        catch
        {
            header = new SolutionHeader();
        }

        SolutionSettings settings;

        try
        {
            settings = ReadSettings();
        }
        catch
        {
            settings = new SolutionSettings();
        }

        Module module;

        try
        {
            // Use Solution for backward compatibility
            var solution = new Solution(this);
            // Loading through Solution applies its back-compatibility handling, and its non-null
            // header and settings override the values read above.
            Solution.HandleBackCompatibility(solution);

            header = solution.GetHeader() ?? header;
            settings = solution.Settings ?? settings;
            module = solution.Module ?? new Module();
        }
        catch
        {
            // If building the Solution fails, the module becomes empty, but the header and
            // settings read earlier are kept.
            module = new Module();
        }

        destination.WriteHeader(header);
        destination.WriteSettings(settings);
        destination.WriteModule(module);

        // Resources are copied after the module is written and before the destination's Flush and
        // SaveInternal.
        CopyResourcesTo(destination);

        destination.Flush();
        destination.SaveInternal();
    }


    public abstract SolutionHeader ReadHeader();
    public abstract SolutionSettings ReadSettings();
    public abstract Module ReadModule();

    protected abstract void WriteHeader(SolutionHeader header);
    protected abstract void WriteSettings(SolutionSettings settings);
    protected abstract void WriteModule(Module module);
    protected abstract void Flush();
    protected abstract bool SaveInternal();
    public abstract ResFileLink SaveResource(string fileName, Stream stream);
    public abstract Stream ReadResource(ResFileLink link);
    public abstract bool RemoveResource(ResFileLink link);
    public abstract IEnumerable<ResFileLink> GetResourceLinks(ResourceGroup @group);

    public abstract SolutionSerialization Copy();

    public virtual void Dispose()
    {
    }
}
