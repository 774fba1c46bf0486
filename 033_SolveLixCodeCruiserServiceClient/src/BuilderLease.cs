/*
 * Seals CodeBehindBuilderLease as a serializable BuilderLease with no extra members. Clone goes
 * through a private constructor whose base copies the lease times, holder id and row version.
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
    public sealed class BuilderLease : CodeBehindBuilderLease
    {
        public BuilderLease()
        { }

        /// <summary>
        /// Only Clone calls this. The base constructor copies the four lease fields from origin.
        /// </summary>
        private BuilderLease(BuilderLease origin) : base(origin) {}

        // Clone
        public override BuilderLease Clone()
        {
            return new BuilderLease(this);
        }

    }
}
