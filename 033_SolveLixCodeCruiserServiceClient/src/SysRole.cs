/*
 * Seals CodeBehindSysRole as a serializable SysRole with no state of its own. Clone copies through
 * a private constructor that hands the source to the base.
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
    public sealed class SysRole : CodeBehindSysRole
    {
        public SysRole()
        { }

        /// <summary>
        /// Only Clone can call this; all copying is left to the base constructor.
        /// </summary>
        private SysRole(SysRole origin) : base(origin) {}

        // Clone
        public override SysRole Clone()
        {
            return new SysRole(this);
        }

    }
}
