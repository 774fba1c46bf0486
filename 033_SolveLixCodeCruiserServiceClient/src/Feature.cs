/*
 * Closes CodeBehindFeature as a sealed, serializable Feature with no state of its own. Clone
 * creates the copy through a private constructor that forwards to the base.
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
    public sealed class Feature : CodeBehindFeature
    {
        public Feature()
        { }

        /// <summary>
        /// Only Clone calls this; origin goes straight to the base constructor.
        /// </summary>
        private Feature(Feature origin) : base(origin) {}

        // Clone
        public override Feature Clone()
        {
            return new Feature(this);
        }

    }
}
