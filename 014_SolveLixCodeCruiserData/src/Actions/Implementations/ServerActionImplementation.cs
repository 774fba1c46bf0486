/*
 * Defines the server-side action implementation, which adds a wait message to the base fields. It
 * builds expression and filter links from parameters and global contexts the same way as the
 * client version. The difference is that it uses GlobalContexts instead of
 * GlobalContextsForClient, and it passes false to GetGlobalContexts.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.DataFilter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Actions.Implementations
{
  [Serializable]
  public sealed class ServerActionImplementation : ActionImplementation, IServerActionImplementation
  {
    /// <summary>
    /// Optional text with no default; it stays null until set.
    /// </summary>
    private string _waitMessage;

    public ServerActionImplementation()
    { }

    private ServerActionImplementation(ServerActionImplementation origin)
      : base(origin)
    {
      // The wait message is copied after the base copy, so a clone keeps it.
      _waitMessage = origin._waitMessage;
    }

    public string WaitMessage
    {
      get { return _waitMessage; }
      set { _waitMessage = value; }
    }

    public override IReadOnlyCollection<ExpressionLink> GetLeftMembers(IGlobalExpressionLinksManager linksManager)
    {
      // Same selection as the client: only parameters whose usage includes Returned, joined
      // without duplicates to the global contexts.
      var inLinks = this.GetActionParametersLinks(p => p.Usage.HasFlag(ActionParameterUsingType.Returned));
      var globalContexts = linksManager.GetLinks(GlobalExpressionLinks.GlobalContexts);

      return inLinks
        .Union(globalContexts)
        .ToArray();
    }

    public override IEnumerable<TypedExpressionLink> GetRightLinks(IGlobalExpressionLinksManager linksManager)
    {
      return linksManager.GetTypedLinks(GlobalExpressionLinks.GlobalContexts).ToArray();
    }

    protected override FilterJsonSerializationContext GetFilterSetSerializationContext(Module context,
      LinkContext search, LinkContext filter)
    {
      // Serialization can resolve parameters, global contexts and permissions, while
      // deserialization resolves only global contexts, fetched with false.
      var serializerForeignMembers = Links.ActionParameters(Parameters, null, search, filter)
        .GlobalContexts(context.GetGlobalContexts(false), search: search, filter: filter)
        .Permissions(context.GlobalPermissions, search: search, filter: filter);

      var deserializeForeignMembers = Links.Default()
        .GlobalContexts(context.GetGlobalContexts(false), search: search, filter: filter);

      return new FilterJsonSerializationContext(
        context.GetTypesManager(),
        serializerForeignMembers,
        deserializeForeignMembers,
        EnumMemberGuidSerialization.CreateTryResolveEnumMemberConstant(context));
    }

    public override IActionImplementation Clone()
    {
      return new ServerActionImplementation(this);
    }
  }
}
