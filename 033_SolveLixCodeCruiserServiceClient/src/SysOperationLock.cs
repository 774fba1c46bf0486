/*
 * Seals CodeBehindSysOperationLock as a serializable SysOperationLock and also exposes it through
 * IOperationLock. The members that satisfy that interface come from the base, since this class
 * adds none. Clone copies through a private constructor.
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
    public sealed class SysOperationLock : CodeBehindSysOperationLock, IOperationLock
    {
        public SysOperationLock()
        { }

        /// <summary>
        /// Private, so copies come only from Clone; the base constructor does any field copying.
        /// </summary>
        private SysOperationLock(SysOperationLock origin) : base(origin) {}

        // Clone
        public override SysOperationLock Clone()
        {
            return new SysOperationLock(this);
        }

    }
}
