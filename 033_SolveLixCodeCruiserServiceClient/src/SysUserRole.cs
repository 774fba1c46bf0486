/*
 * Closes CodeBehindSysUserRole as a sealed, serializable SysUserRole with no state of its own.
 * Clone copies through a private constructor that passes the source to the base.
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
    public sealed class SysUserRole : CodeBehindSysUserRole
    {
        public SysUserRole()
        { }

        /// <summary>
        /// Private, so copies come only from Clone; origin goes straight to the base constructor.
        /// </summary>
        private SysUserRole(SysUserRole origin) : base(origin) {}

        // Clone
        public override SysUserRole Clone()
        {
            return new SysUserRole(this);
        }

    }
}
