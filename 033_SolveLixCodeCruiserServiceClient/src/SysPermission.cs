/*
 * Closes CodeBehindSysPermission as a sealed, serializable SysPermission that adds no state. Clone
 * copies through a private constructor that passes the source to the base.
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
    public sealed class SysPermission : CodeBehindSysPermission
    {
        public SysPermission()
        { }

        /// <summary>
        /// Only Clone calls this; origin goes straight to the base constructor.
        /// </summary>
        private SysPermission(SysPermission origin) : base(origin) {}

        // Clone
        public override SysPermission Clone()
        {
            return new SysPermission(this);
        }

    }
}
