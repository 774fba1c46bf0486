/*
 * Turns the differences between an edited .csproj and its origin copy into a serialized patch of
 * items and properties, and merges such a patch into a project. ExtractPatch loads both files,
 * skips ignored entries and records items and properties missing from or differing with the
 * origin. Where an origin item matched, its snapshot is stored as Base. ApplyPatch reloads the
 * target, adds the missing items and sets the properties. It then passes a fresh copy of the
 * unchanged file and the changed project to the injected safeguard before saving in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DirectoryChangeTracker.Extenions;
using DirectoryChangeTracker.Logging;
using DirectoryChangeTracker.Utils;
using Microsoft.Build.Evaluation;
using Newtonsoft.Json;

namespace DirectoryChangeTracker.FilePatchers
{
    public sealed class CsProjectFilePatcher : ExtensionCheckFilePatcher
    {
        /// <summary>
        /// Used only in ApplyPatch, after every item and property change is made and before Save,
        /// so whatever the safeguard reverts never reaches disk.
        /// </summary>
        private readonly IPatchSafeguard<Project> _patchSafeguard;

        public CsProjectFilePatcher(IPatchSafeguard<Project> patchSafeguard)
        {
            _patchSafeguard = patchSafeguard;
        }

        public override string FileExtension
        {
            get { return ".csproj"; }
        }

        /// <summary>
        /// Copies include, type and each metadata entry's unevaluated value. An origin item becomes
        /// Base through a recursive call that passes no origin, so Base never has a Base of its
        /// own.
        /// </summary>
        private static CsProjectItemPatch CreateItemPatch(ProjectItem projectItem, ProjectItem originItem = null)
        {
            var itemPatch = new CsProjectItemPatch
            {
                UnevaluatedInclude = projectItem.UnevaluatedInclude,
                ItemType = projectItem.ItemType,
                Metadata = projectItem.Metadata.Select(m => new MetadataItem(m.Name, m.UnevaluatedValue)).ToArray()
            };

            if (originItem != null)
            {
                itemPatch.Base = CreateItemPatch(originItem);
            }

            return itemPatch;
        }

        /// <summary>
        /// Same scheme as CreateItemPatch: Base is a one-level snapshot of the origin property when
        /// one is given.
        /// </summary>
        private static CsProjectPropertyPatch CreatePropertyPatch(ProjectProperty projectProperty, ProjectProperty originProperty = null)
        {
            var propertyPatch = new CsProjectPropertyPatch
            {
                UnevaluatedValue = projectProperty.UnevaluatedValue,
                Name = projectProperty.Name,
            };

            if (originProperty != null)
            {
                propertyPatch.Base = CreatePropertyPatch(originProperty);
            }

            return propertyPatch;
        }

        /// <summary>
        /// Matches metadata by name. A source-only name is compared against null and a target-only
        /// name is compared with a null source, so any added or removed metadata makes the result
        /// unequal. Example: source {HintPath=a}, target {HintPath=a, Private=False} → Private null
        /// vs 'False' → not equal.
        /// </summary>
        private static ICompareResult Compare(ProjectItem source, ProjectItem target)
        {
            var result = new ProjectItemCompareResult
            {
                ItemType = new CompareResult("ItemType", source.ItemType, target.ItemType)
            };

            var compareResults = new List<ICompareResult>();

            var targetMetadata = target.Metadata.ToDictionary(m => m.Name, m => m);

            foreach (var metadata in source.Metadata)
            {
                ProjectMetadata targetMetadataItem;
                if (targetMetadata.TryGetValue(metadata.Name, out targetMetadataItem))
                {
                    // Taking matched names out leaves only the target-only metadata for the second
                    // loop.
                    targetMetadata.Remove(metadata.Name);

                    compareResults.Add(new CompareResult(metadata.Name, metadata.UnevaluatedValue, targetMetadataItem.UnevaluatedValue));
                }
                else
                {
                    compareResults.Add(new CompareResult(metadata.Name, metadata.UnevaluatedValue, null));
                }
            }

            foreach (var metadataItem in targetMetadata.Values)
            {
                compareResults.Add(new CompareResult(metadataItem.Name, null, metadataItem.UnevaluatedValue));
            }

            result.Metadata = compareResults.ToArray();

            return result;
        }

        /// <summary>
        /// Only names are compared. Values play no part in this result.
        /// </summary>
        private static ICompareResult Compare(ProjectProperty source, ProjectProperty target)
        {
            return new ProjectPropertyCompareResult
            {
                ItemType = new CompareResult("Name", source.Name, target.Name)
            };
        }

        /// <summary>
        /// A new collection is built on each call, so every loaded project is evaluated on its own.
        /// VisualStudioVersion is set as a global property only when a version string comes back
        /// non-blank.
        /// </summary>
        private ProjectCollection GetProjectCollection()
        {
            var globalProperties = new Dictionary<string, string>();

            var visualStudioVersion = VisualStudioHelper.GetHighestInstalledVisualStudioVersion();

            if (!string.IsNullOrWhiteSpace(visualStudioVersion))
            {
                globalProperties.Add("VisualStudioVersion", visualStudioVersion);
            }

            return new ProjectCollection(globalProperties);
        }

        private Project GetProject(string projectFile)
        {
            return GetProjectCollection().LoadProject(projectFile);
        }

        /// <summary>
        /// Returns null and writes no file when nothing differs. It returns true after writing the
        /// patch file.
        /// </summary>
        public override bool? ExtractPatch(string projectFile, string originFile, string patchFile)
        {
            var projectProject = GetProject(projectFile);
            var originProject = GetProject(originFile);

            // ItemGroups
            var itemPatchList = new List<CsProjectItemPatch>();

            foreach (var projectItem in projectProject.Items)
            {
                if (Ignored(projectItem))
                    continue;

                // Items match on both type and include. An unmatched item is added without Base,
                // and a matched one is added, with Base, only when its type or metadata differ.
                var itemProject = originProject.Items.FirstOrDefault(i =>
                    projectItem.ItemType == i.ItemType && projectItem.UnevaluatedInclude == i.UnevaluatedInclude);

                if (itemProject == null)
                {
                    itemPatchList.Add(CreateItemPatch(projectItem));
                    continue;
                }

                if (!Compare(projectItem, itemProject).IsEqual)
                {
                    itemPatchList.Add(CreateItemPatch(projectItem, itemProject));
                }
            }

            // PropertyGroup

            var propertyGroupList = new List<CsProjectPropertyPatch>();

            foreach (var projectProperty in projectProject.Properties)
            {
                // Ignored(ProjectProperty) is true for every name except AssemblyOriginatorKeyFile
                // and SignAssembly, so only those two properties reach the comparison.
                if (Ignored(projectProperty))
                    continue;

                // A match needs both equal name and equal value. A property enters the patch when
                // the origin holds no property with that same name and value.
                var propertyPatch = originProject.Properties.FirstOrDefault(i =>
                    projectProperty.Name == i.Name && projectProperty.UnevaluatedValue == i.UnevaluatedValue);

                if (propertyPatch == null)
                {
                    propertyGroupList.Add(CreatePropertyPatch(projectProperty));
                    continue;
                }

                if (!Compare(projectProperty, propertyPatch).IsEqual)
                {
                    propertyGroupList.Add(CreatePropertyPatch(projectProperty, propertyPatch));
                }
            }

            if (itemPatchList.Count == 0 && propertyGroupList.Count == 0)
            {
                return null;
            }

            Save(patchFile, new CsProjectPatch
            {
                Items = itemPatchList.ToArray(),
                Properties = propertyGroupList.ToArray()
            });

            return true;
        }

        /// <summary>
        /// Equal only when the type matches and every metadata comparison is equal. A null Metadata
        /// array counts as unequal.
        /// </summary>
        public sealed class ProjectItemCompareResult : ICompareResult
        {
            public ICompareResult ItemType { get; set; }

            public ICompareResult[] Metadata { get; set; }

            public bool IsEqual
            {
                get { return ItemType.IsEqual && Metadata != null && Metadata.All(m => m.IsEqual); }
            }
        }

        /// <summary>
        /// ItemType here holds the comparison of property names.
        /// </summary>
        public sealed class ProjectPropertyCompareResult : ICompareResult
        {
            public ICompareResult ItemType { get; set; }

            public bool IsEqual
            {
                get { return ItemType.IsEqual; }
            }
        }

        /// <summary>
        /// Uses ordinal string equality: two nulls are equal, while null against any string is not.
        /// </summary>
        public sealed class CompareResult : ICompareResult
        {
            public CompareResult(string name, string valueSource, string valueTarget)
            {
                Name = name;
                ValueSource = valueSource;
                ValueTarget = valueTarget;
            }

            public string Name { get; set; }
            public bool IsEqual
            {
                get { return ValueSource == ValueTarget; }
            }

            public string ValueSource { get; set; }

            public string ValueTarget { get; set; }
        }

        public interface ICompareResult
        {
            bool IsEqual { get; }
        }

        /// <summary>
        /// HasItems and HasProperties treat null and empty arrays alike. JsonIgnore keeps them out
        /// of Json.NET output.
        /// </summary>
        [Serializable]
        public sealed class CsProjectPatch
        {
            public CsProjectItemPatch[] Items { get; set; }

            public CsProjectPropertyPatch[] Properties { get; set; }

            [JsonIgnore]
            public bool HasItems
            {
                get { return Items != null && Items.Length != 0; }
            }

            [JsonIgnore]
            public bool HasProperties
            {
                get { return Properties != null && Properties.Length != 0; }
            }
        }

        /// <summary>
        /// Base is the origin version of a changed item and stays null for an item the origin
        /// lacks.
        /// </summary>
        [Serializable]
        public sealed class CsProjectItemPatch
        {
            public string UnevaluatedInclude { get; set; }

            public string ItemType { get; set; }

            public MetadataItem[] Metadata { get; set; }

            public CsProjectItemPatch Base { get; set; }
        }

        [Serializable]
        public sealed class CsProjectPropertyPatch
        {
            public string UnevaluatedValue { get; set; }

            public string Name { get; set; }

            public CsProjectPropertyPatch Base { get; set; }
        }

        public sealed class MetadataItem
        {
            public MetadataItem(string name, string unevaluatedValue)
            {
                Name = name;
                UnevaluatedValue = unevaluatedValue;
            }

            public string Name { get; set; }

            public string UnevaluatedValue { get; set; }
        }

        /// <summary>
        /// Skips only a Reference item whose include is exactly "System".
        /// </summary>
        private static bool Ignored(ProjectItem item)
        {
            if (item.ItemType == "Reference" && item.UnevaluatedInclude == "System") {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Items are matched only by include here, not by type. An include that already exists is
        /// logged as an error and left untouched, so existing items are never overwritten. The
        /// project is saved in place once all changes are made and the safeguard has put its build
        /// events back to the unpatched ones.
        /// </summary>
        public override bool ApplyPatch(IFileChangeTrackerLogger logger, string projectFile, string patchFile)
        {
            var malformedProjectFile = GetProject(projectFile);
            var patch = Load<CsProjectPatch>(patchFile);

            // A null Items or Properties array skips that section.
            if (patch.Items != null)
            {
                foreach (var itemPatch in patch.Items)
                {
                    if (malformedProjectFile.Items.FirstOrDefault(i => i.UnevaluatedInclude == itemPatch.UnevaluatedInclude) != null)
                    {
                        logger.Write(LogSeverity.Error, $"Can't patch existed cs project item <{itemPatch.ItemType} name='{itemPatch.UnevaluatedInclude}'>", null);
                    }
                    else
                    {
                        // ToDictionary throws if the patch holds two metadata entries with the
                        // same name.
                        var metadata = itemPatch.Metadata.ToDictionary(m => m.Name, m => m.UnevaluatedValue);
                        malformedProjectFile.AddItem(itemPatch.ItemType, itemPatch.UnevaluatedInclude, metadata);
                    }
                }
            }

            if (patch.Properties != null)
            {
                foreach (var propertyPatch in patch.Properties)
                {
                    // A property whose name and value already match is left as it is. Otherwise
                    // SetProperty sets or adds the property by name, overwriting an existing one
                    // that has a different value.
                    var projectProperty = malformedProjectFile.Properties.FirstOrDefault(i => i.Name == propertyPatch.Name && i.UnevaluatedValue == propertyPatch.UnevaluatedValue);

                    if (projectProperty != null)
                    {
                        projectProperty.UnevaluatedValue = propertyPatch.UnevaluatedValue;
                    }
                    else
                    {
                        malformedProjectFile.SetProperty(propertyPatch.Name, propertyPatch.UnevaluatedValue);
                    }
                }
            }

            // The file on disk is still unpatched, so it is loaded again as the original.
            _patchSafeguard.MakeSafe(GetProject(projectFile), malformedProjectFile);
            // Project.Save writes back to the path the project was loaded from, which is
            // projectFile.
            malformedProjectFile.Save();

            return true;
        }

        /// <summary>
        /// Returns true for every property except the two named, which is the reverse of the item
        /// overload's sense.
        /// </summary>
        private static bool Ignored(ProjectProperty property)
        {
            return new[] { "AssemblyOriginatorKeyFile", "SignAssembly" }.All(name => name != property.Name);
        }
    }
}
