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
    public sealed partial class BuildTask : CodeBehindBuildTask
    {
        public BuildTask()
        { }

        /// <summary>
        /// The copy constructor is private, so only Clone copies a BuildTask. Field copying
        /// happens in the CodeBehindBuildTask constructor it chains to and in CopyPipelineFrom.
        /// </summary>
        private BuildTask(BuildTask origin) : base(origin) { CopyPipelineFrom(origin); }

        // Clone
        public override BuildTask Clone()
        {
            return new BuildTask(this);
        }

    }
}
