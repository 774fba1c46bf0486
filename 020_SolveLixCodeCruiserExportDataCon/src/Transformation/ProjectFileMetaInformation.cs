/*
 * Holds project file item metadata such as SubType and DependentUpon, and lists the entries that
 * are set as name-value pairs.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation
{
    /// <summary>
    /// A struct, so it is copied on assignment; ExportImportConfiguration passes it by ref so that
    /// edits stick.
    /// </summary>
    public struct ProjectFileMetaInformation
    {
        public string SubType { get; set; }

        public string DependentUpon { get; set; }

        public bool AutoGen { get; set; }

        public bool DesignTime { get; set; }

        public string Generator { get; set; }
        
        public string LastGenOutput { get; set; }

        /// <summary>
        /// Entries come in a fixed order; empty strings and false flags are skipped, and set flags
        /// appear as True. SubType Code with AutoGen set yields (SubType, Code) then (AutoGen,
        /// True). The iterator works on a copy of the struct taken when it is called.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ToEnumerable()
        {
            if (!string.IsNullOrEmpty(SubType))
            {
                yield return new KeyValuePair<string, string>("SubType", SubType);
            }

            if (!string.IsNullOrEmpty(DependentUpon))
            {
                yield return new KeyValuePair<string, string>("DependentUpon", DependentUpon);
            }

            if (AutoGen)
            {
                yield return new KeyValuePair<string, string>("AutoGen", "True");
            }

            if (DesignTime)
            {
                yield return new KeyValuePair<string, string>("DesignTime", "True");
            }

            if (!string.IsNullOrEmpty(Generator))
            {
                yield return new KeyValuePair<string, string>("Generator", Generator);
            }

            if (!string.IsNullOrEmpty(LastGenOutput))
            {
                yield return new KeyValuePair<string, string>("LastGenOutput", LastGenOutput);
            }
        }

        public override string ToString()
        {
            return $"SubType: {SubType}, DependentUpon: {DependentUpon}";
        }
    }
}
