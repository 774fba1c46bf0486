/*
 * Seals CodeBehindSysResetPasswordToken as a serializable SysResetPasswordToken that declares no
 * fields. Clone builds the copy with a private constructor that forwards the source to the base.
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
    public sealed class SysResetPasswordToken : CodeBehindSysResetPasswordToken
    {
        public SysResetPasswordToken()
        { }

        /// <summary>
        /// Private, so Clone is the only way to copy a token object; any field copying happens in
        /// the base constructor.
        /// </summary>
        private SysResetPasswordToken(SysResetPasswordToken origin) : base(origin) {}

        // Clone
        public override SysResetPasswordToken Clone()
        {
            return new SysResetPasswordToken(this);
        }

    }
}
