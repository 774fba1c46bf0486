/*
 * Seals CodeBehindBuildTaskStatus as a serializable BuildTaskStatus without adding state. Clone
 * copies through a private constructor that forwards the source to the base type.
 */
using System;

using System.ComponentModel.DataAnnotations;

using Newtonsoft.Json;

using BusinessFramework.Client.Contracts;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind;
using SolveLix.CodeCruiser.Service.Contracts;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects
{
    [Serializable]
    public sealed class BuildTaskStatus : CodeBehindBuildTaskStatus
    {
        public BuildTaskStatus()
        { }

        /// <summary>
        /// Private, so new copies come only from Clone; any field copying happens in the base
        /// constructor.
        /// </summary>
        private BuildTaskStatus(BuildTaskStatus origin) : base(origin) {}

        // Clone
        public override BuildTaskStatus Clone()
        {
            return new BuildTaskStatus(this);
        }

    }
}
