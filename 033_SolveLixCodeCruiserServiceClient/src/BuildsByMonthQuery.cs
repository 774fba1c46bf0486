/*
 * Closes CodeBehindBuildsByMonthQuery as a sealed, serializable BuildsByMonthQuery that declares
 * no fields. Clone uses a private copy constructor that forwards the source to the base.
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
    public sealed class BuildsByMonthQuery : CodeBehindBuildsByMonthQuery
    {
        public BuildsByMonthQuery()
        { }

        /// <summary>
        /// Private, so copying is possible only through Clone; the base constructor receives origin
        /// and does any field copying.
        /// </summary>
        private BuildsByMonthQuery(BuildsByMonthQuery origin) : base(origin) {}

        // Clone
        public override BuildsByMonthQuery Clone()
        {
            return new BuildsByMonthQuery(this);
        }

    }
}
