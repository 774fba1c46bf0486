/*
 * Seals CodeBehindUnit as a serializable Unit that declares no members of its own. Clone copies
 * through a private constructor that hands the source to the base.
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
    public sealed class Unit : CodeBehindUnit
    {
        public Unit()
        { }

        /// <summary>
        /// Private, so copies come only from Clone; the base constructor does any copying.
        /// </summary>
        private Unit(Unit origin) : base(origin) {}

        // Clone
        public override Unit Clone()
        {
            return new Unit(this);
        }

    }
}
