/*
 * Closes CodeBehindSysRolePermission as a sealed, serializable SysRolePermission without extra
 * members. Clone copies through a private constructor that forwards the source to the base.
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
    public sealed class SysRolePermission : CodeBehindSysRolePermission
    {
        public SysRolePermission()
        { }

        /// <summary>
        /// Private, so outside code copies only through Clone; origin passes unchanged to the base
        /// constructor.
        /// </summary>
        private SysRolePermission(SysRolePermission origin) : base(origin) {}

        // Clone
        public override SysRolePermission Clone()
        {
            return new SysRolePermission(this);
        }

    }
}
