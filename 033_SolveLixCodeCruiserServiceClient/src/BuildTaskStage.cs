/*
 * Closes CodeBehindBuildTaskStage as a sealed, serializable BuildTaskStage that declares no
 * fields. Clone passes the instance to a private copy constructor, which hands it straight to the
 * base.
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
    public sealed class BuildTaskStage : CodeBehindBuildTaskStage
    {
        public BuildTaskStage()
        { }

        /// <summary>
        /// Adds nothing to the copy; whatever the base constructor copies from origin is the whole
        /// clone.
        /// </summary>
        private BuildTaskStage(BuildTaskStage origin) : base(origin) {}

        // Clone
        public override BuildTaskStage Clone()
        {
            return new BuildTaskStage(this);
        }

    }
}
