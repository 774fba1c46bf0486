/*
 * Wraps CodeBehindApplyPromo as a sealed, serializable ApplyPromo that adds no state of its own.
 * Clone makes a copy through a private constructor, so the Name field and Id state are carried
 * over by the base constructors.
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
    public sealed class ApplyPromo : CodeBehindApplyPromo
    {
        public ApplyPromo()
        { }

        /// <summary>
        /// Private, so Clone is the only way to copy. CodeBehindApplyPromo copies _name after its
        /// own base has handled origin.
        /// </summary>
        private ApplyPromo(ApplyPromo origin) : base(origin) {}

        // Clone
        public override ApplyPromo Clone()
        {
            return new ApplyPromo(this);
        }

    }
}
