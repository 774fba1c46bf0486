using System;
using System.Runtime.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization
{
    /// <summary>
    /// Format version a solution was saved with; a new header carries the current version, so
    /// back-compatibility steps run only for older files.
    /// </summary>
    [DataContract]
    public sealed class SolutionHeader
    {
        [DataMember]
        public Version Version { get; set; } = Solution.CurrentVersion;
    }
}
