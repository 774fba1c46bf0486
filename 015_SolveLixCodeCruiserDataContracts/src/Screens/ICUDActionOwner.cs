/*
 * A secured owner of create, update and delete actions, each known by a Guid.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Screens
{
    public interface ICUDActionOwner : ISecured
    {
        Guid GuidCreateAction { get; }

        Guid GuidUpdateAction { get; }

        Guid GuidDeleteAction { get; }
    }
}
