/*
 * Seals CodeBehindSysUser as a serializable SysUser that declares no fields. Clone copies it
 * through a private constructor that forwards the source to the base.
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
    public sealed class SysUser : CodeBehindSysUser
    {
        public SysUser()
        { }

        /// <summary>
        /// Only Clone reaches this; the base constructor does any copying.
        /// </summary>
        private SysUser(SysUser origin) : base(origin) {}

        // Clone
        public override SysUser Clone()
        {
            return new SysUser(this);
        }

    }
}
