/*
 * Collects string resources that generated code can refer to, and turns a lookup into C# snippets:
 * a ResourceManager.GetString call, a Display attribute, rule-attribute arguments, or a bare class
 * or entry name. Entries are keyed by ResourceLink, an owning object plus an optional postfix. A
 * lookup that misses locally walks up the ParentResources chain. Any lookup that fails returns a
 * "#error" text instead of throwing, so the failure shows up in the generated output. Enumeration
 * yields only this container's own entries, and the static Export writes those entries as one
 * resource file per class name.
 */
using System.Collections;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Resources;

namespace SolveLix.CodeCruiser.Export.Data.Resources;

public sealed class ResourcesContainer : IResources, IEnumerable<Resource>
{
    public static void Export(IExportContainer container, IEnumerable<Resource> resources, bool isPublic = true)
    {
        var fileExports = ResourcesFileExport.GetFileExports(resources, isPublic);
        foreach (var resourcesExport in fileExports)
        {
            resourcesExport.Export(container);
        }
    }

    private readonly Dictionary<ResourceLink, Resource> _resources;

    public ResourcesContainer(string ns, ResourcesContainer parentResources = null)
    {
        ParentResources = parentResources;
        Namespace = ns;
        _resources = new Dictionary<ResourceLink, Resource>();
    }

    public ResourcesContainer ParentResources { get; private set; }

    public string Namespace { get; set; }

    public bool HasResources
    {
        get { return _resources.Count != 0; }
    }

    /// <summary>
    /// If the key is already present, the first registration wins: the existing entry is kept
    /// unchanged and the same link is returned. Key equality is whatever ResourceLink defines.
    /// </summary>
    public ResourceLink AddResource(object obj, string className, string name, string value, string postfix = null)
    {
        var key = new ResourceLink(obj, postfix);
        Resource res;
        if (!_resources.TryGetValue(key, out res))
        {
            res = new Resource(className, ResourceHelper.GetResourceName(name, postfix), value);
            _resources.Add(key, res);
        }
        return key;
    }

    /// <summary>
    /// Searches recursively up the parent chain. fromParent is true whenever the key is missing
    /// locally, including when no ancestor has it either.
    /// </summary>
    private bool TryGetResource(ResourceLink key, out Resource res, out bool fromParent)
    {
        if (_resources.TryGetValue(key, out res))
        {
            fromParent = false;
            return true;
        }
        fromParent = true;
        bool dummy;
        return ParentResources != null && ParentResources.TryGetResource(key, out res, out dummy);
    }

    public string GetResource(object obj, string postfix = null)
    {
        return GetResource(new ResourceLink(obj, postfix));
    }

    /// <summary>
    /// For class "Strings" and name "Title" it yields Strings.ResourceManager.GetString("Title",
    /// Strings.Culture). The name is escaped before it is placed in the quoted literal.
    /// </summary>
    public string GetResource(ResourceLink link)
    {
        bool dummy;
        Resource res;
        if (TryGetResource(link, out res, out dummy))
        {
            var safeName = EscapeCSharpStringLiteral(res.Name);
            return $"{res.ClassName}.ResourceManager.GetString(\"{safeName}\", {res.ClassName}.Culture)";
        }
        return " #error Unknown resource";
    }

    public string GetDisplayAttribute(object obj)
    {
        Resource res;
        bool fromParent;
        if (!TryGetResource(new ResourceLink(obj, null), out res, out fromParent))
        {
            return " #error Unknown resource. DisplayAttribute failed";
        }
        return $"[Display(ResourceType = typeof({res.ClassName}), Name = \"{res.Name}\")]";
    }

    public string GetRuleAttributeResource(object obj, string postfix)
    {
        Resource res;
        bool fromParent;
        if (!TryGetResource(new ResourceLink(obj, postfix), out res, out fromParent))
        {
            return " #error Unknown resource. RuleAttribute failed";
        }
        return $" MessageTemplateResourceType = typeof({res.ClassName}), MessageTemplateResourceName = \"{res.Name}\"";
    }

    public string GetResourceClassName(object obj)
    {
        Resource res;
        bool fromParent;
        if (!TryGetResource(new ResourceLink(obj, null), out res, out fromParent))
        {
            return " #error Unknown resource. Insertion resource class name failed";
        }
        return res.ClassName;
    }

    public string GetResourceName(object obj, string postfix = null)
    {
        Resource res;
        bool fromParent;
        if (!TryGetResource(new ResourceLink(obj, postfix), out res, out fromParent))
        {
            return " #error Unknown resource. Insertion resource class name failed";
        }
        return res.Name;
    }

    public IEnumerator<Resource> GetEnumerator()
    {
        return _resources.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Backslashes must be replaced first; doing it later would double the backslashes added for
    /// quotes and control characters. For example, a"b becomes a\"b. Null and empty both give an
    /// empty string.
    /// </summary>
    private static string EscapeCSharpStringLiteral(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }

        return value
            .Replace("\\", "\\\\")
            .Replace("\"", "\\\"")
            .Replace("\r", "\\r")
            .Replace("\n", "\\n")
            .Replace("\t", "\\t");
    }
}
