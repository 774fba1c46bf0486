using System;
using System.Runtime.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Solution
{
    /// <summary>
    /// Settings stored with the solution itself (the binary package keeps them as an XML part).
    /// </summary>
    [Serializable, DataContract]
    public sealed class SolutionSettings
    {
        /// <summary>
        /// Culture of the generated application's texts, e.g. "en-US".
        /// </summary>
        [DataMember]
        public string DefaultCulture { get; set; }
    }
}
