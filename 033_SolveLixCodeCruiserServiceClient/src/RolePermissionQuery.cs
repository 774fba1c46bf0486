/*
 * Seals CodeBehindRolePermissionQuery as a serializable RolePermissionQuery without members of its
 * own. Clone uses a private copy constructor that passes the source to the base.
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
    public sealed class RolePermissionQuery : CodeBehindRolePermissionQuery
    {
        public RolePermissionQuery()
        { }

        /// <summary>
        /// Private, so outside code copies only through Clone; the base constructor receives origin
        /// and copies what it holds.
        /// </summary>
        private RolePermissionQuery(RolePermissionQuery origin) : base(origin) {}

        // Clone
        public override RolePermissionQuery Clone()
        {
            return new RolePermissionQuery(this);
        }

    }
}
