/*
 * Groups named string resources by resource class and turns each group into one resource-file
 * export that carries a generated-designer export. GetFileExports buckets Resource objects by
 * ClassName and wraps each bucket's entries as ResourceItem name/value pairs. Each
 * ResourcesFileExport then writes itself under "Properties" and applies its designer relative to
 * that output. It also fills in the project metadata that ties the resource file to its code
 * generator and generated file.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Resources;

/// <summary>
/// Holds one resource entry. ResourcesContainer.AddResource passes its value argument in as
/// DefaultCulture, and GetFileExports later copies it into ResourceItem.Value.
/// </summary>
public sealed class Resource
{
    internal Resource(string className, string name, string defaultCulture)
    {
        ClassName = className;
        Name = name;
        DefaultCulture = defaultCulture;
    }

    public string ClassName { get; private set; }
    public string Name { get; private set; }
    public string DefaultCulture { get; private set; }

    public string GetFullName()
    {
        return $"{ClassName}.{Name}";
    }
}

[EmbeddedResourceExportImportFormat]
public sealed class ResourcesFileExport : NamedTextTransformExportData, IExportDataWithExtraMetaInfo
{
    /// <summary>
    /// Runs lazily through yield, so nothing is grouped until the result is enumerated. For
    /// resources A.X, A.Y and B.Z it yields two exports: "A" with two items and "B" with one. The
    /// hasDesigner argument is always true here, so every export it yields has a designer.
    /// </summary>
    internal static IEnumerable<ResourcesFileExport> GetFileExports(IEnumerable<Resource> resources, bool isPublic = true)
    {
        var groups = resources.GroupBy(r => r.ClassName).ToArray();
        foreach (var group in groups)
        {
            var className = group.Key;
            yield return new ResourcesFileExport(className, @group
                                                                .Select(r => new ResourceItem(r.Name, r.DefaultCulture))
                                                                .ToArray(), true, isPublic);
        }
    }

    /// <summary>
    /// The export's name is the resource class name. Designer stays null unless hasDesigner is set.
    /// </summary>
    private ResourcesFileExport(string name, ResourceItem[] stringItems, bool hasDesigner = false, bool isPublic = true) : base(name)
    {
        StringItems = stringItems;
        if (hasDesigner)
        {
            Designer = new ResourcesDesignerExport(stringItems, isPublic);
        }
    }

    public ResourceItem[] StringItems { get; private set; }
    public ResourcesDesignerExport Designer { get; private set; }
    public bool HasDesigner
    {
        get { return Designer != null; }
    }

    /// <summary>
    /// For an export named "Strings", LastGenOutput becomes "Strings.Designer.cs" through the
    /// designer's GetExportName. Designer.IsPublic is read at call time, so a later change to it
    /// affects the generator chosen here.
    /// </summary>
    public void HandleMetaInformation(ref ProjectFileMetaInformation information)
    {
        if (!HasDesigner)
        {
            return;
        }
        information.Generator = Designer.IsPublic ? "PublicResXFileCodeGenerator" : "ResXFileCodeGenerator";
        information.LastGenOutput = Designer.GetExportName(Name) + ".cs";
    }

    public void Export(IExportContainer container)
    {
        // The value returned for the main file is passed on so the designer is applied relative to
        // that file.
        var imp = container.ApplyData(this, "Properties");
        if (HasDesigner)
        {
            container.ApplyData(Designer, imp);
        }
    }
}

public struct ResourceItem
{
    public ResourceItem(string name, string value)
        : this()
    {
        Name = name;
        Value = value;
    }

    public string Name { get; private set; }
    public string Value { get; private set; }
}
