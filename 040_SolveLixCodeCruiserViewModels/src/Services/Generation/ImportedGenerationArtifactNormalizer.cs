/*
 * Cleans up names after an import in three passes, run in this order: data objects, then domain
 * entity groups, then domain field groups. Each pass owns a case-insensitive set of used names, so
 * names are made unique only within their own kind. Each display title is normalized with the
 * item's freshly assigned Name as its fallback.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Domain;

namespace SolveLix.CodeCruiser.ViewModels.Services.Generation;

public static class ImportedGenerationArtifactNormalizer
{
    public static void Normalize(Module module)
    {
        NormalizeDataObjectNames(module);
        NormalizeAllDomainEntityGroups(module);
        NormalizeAllDomainFieldGroups(module);
    }

    private static void NormalizeDataObjectNames(Module module)
    {
        // Names are reserved in enumeration order, so the first data object whose name normalizes
        // to, say, "Order" keeps it, and later ones get names from NameHelper.GenerateUniqueName.
        var usedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var dataObject in module.DataObjects)
        {
            dataObject.Name = ImportedArtifactNaming.NormalizeAndReserveGeneratedName(
                dataObject.Name,
                "Entity",
                usedNames);
            // Runs after the Name assignment so that a blank display name falls back to the
            // normalized identifier.
            dataObject.DisplayName = ImportedArtifactNaming.NormalizeGeneratedTitle(
                dataObject.DisplayName,
                dataObject.Name);
        }
    }

    private static void NormalizeAllDomainEntityGroups(Module module)
    {
        // Groups from the module's group list and from data objects' DomainGroup are gathered into
        // one set, so a group reached both ways is renamed once. A second rename would find its
        // own name already reserved and move the group to a different unique name.
        var domainGroups = new HashSet<DomainEntityGroup>();

        foreach (var group in module.DomainEntityGroups.Groups)
        {
            if (group is DomainEntityGroup domainEntityGroup)
            {
                domainGroups.Add(domainEntityGroup);
            }
        }

        foreach (var dataObject in module.GetAllDataObjects())
        {
            if (dataObject.DomainGroup is DomainEntityGroup domainEntityGroup)
            {
                domainGroups.Add(domainEntityGroup);
            }
        }

        var usedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var group in domainGroups)
        {
            group.Name = ImportedArtifactNaming.NormalizeAndReserveGeneratedName(
                group.Name,
                "Group",
                usedNames);
            group.DisplayName = ImportedArtifactNaming.NormalizeGeneratedTitle(
                group.DisplayName,
                group.Name);
        }
    }

    private static void NormalizeAllDomainFieldGroups(Module module)
    {
        // Collected the same way as entity groups, except that field groups are also found through
        // each data object's domain fields.
        var domainGroups = new HashSet<DomainFieldGroup>();

        foreach (var group in module.DomainFieldGroups.Groups)
        {
            if (group is DomainFieldGroup domainFieldGroup)
            {
                domainGroups.Add(domainFieldGroup);
            }
        }

        foreach (var dataObject in module.GetAllDataObjects())
        {
            foreach (var field in dataObject.GetDomainFields())
            {
                if (field.DomainGroup is DomainFieldGroup domainFieldGroup)
                {
                    domainGroups.Add(domainFieldGroup);
                }
            }
        }

        var usedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var group in domainGroups)
        {
            group.Name = ImportedArtifactNaming.NormalizeAndReserveGeneratedName(
                group.Name,
                "FieldGroup",
                usedNames);
            group.DisplayName = ImportedArtifactNaming.NormalizeGeneratedTitle(
                group.DisplayName,
                group.Name);
        }
    }
}
