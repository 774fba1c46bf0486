/*
 * Seals CodeBehindPeriod as a serializable Period that declares no fields. Clone copies it through
 * a private constructor that forwards the source to the base.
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
    public sealed class Period : CodeBehindPeriod
    {
        public Period()
        { }

        /// <summary>
        /// Only Clone reaches this; all copying happens in the base constructor.
        /// </summary>
        private Period(Period origin) : base(origin) {}

        // Clone
        public override Period Clone()
        {
            return new Period(this);
        }

    }
}
