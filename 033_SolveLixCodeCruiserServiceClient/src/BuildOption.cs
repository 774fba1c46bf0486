/*
 * Seals CodeBehindBuildOption as a serializable BuildOption without new fields. Clone copies it
 * through a private constructor, and the CodeBehind constructor copies the required Name from the
 * source.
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
    public sealed class BuildOption : CodeBehindBuildOption
    {
        public BuildOption()
        { }

        /// <summary>
        /// Only Clone can reach this copy constructor. All copying is delegated to the base
        /// constructor chain.
        /// </summary>
        private BuildOption(BuildOption origin) : base(origin) {}

        // Clone
        public override BuildOption Clone()
        {
            return new BuildOption(this);
        }

    }
}
