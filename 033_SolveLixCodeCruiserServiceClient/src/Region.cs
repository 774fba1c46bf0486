/*
 * Closes CodeBehindRegion as a sealed, serializable Region that adds no fields. Clone copies
 * through a private constructor that forwards to the base.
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
    public sealed class Region : CodeBehindRegion
    {
        public Region()
        { }

        /// <summary>
        /// Only Clone calls this; any field copying is done by the base constructor.
        /// </summary>
        private Region(Region origin) : base(origin) {}

        // Clone
        public override Region Clone()
        {
            return new Region(this);
        }

    }
}
