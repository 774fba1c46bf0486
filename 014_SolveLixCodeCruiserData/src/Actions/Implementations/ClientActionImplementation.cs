/*
 * Defines the client-side action implementation and the links its expressions and filters can use.
 * Left members are the parameters whose usage includes Returned, plus the client global contexts.
 * Filter serialization can resolve parameters, global contexts and permissions, while
 * deserialization resolves only global contexts.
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
  public sealed class ClientActionImplementation : ActionImplementation, IClientActionImplementation
  {
    public ClientActionImplementation()
    { }

    private ClientActionImplementation(ActionImplementation origin)
      : base(origin)
    { }

    public override IActionImplementation Clone()
    {
      return new ClientActionImplementation(this);
    }

    public override IReadOnlyCollection<ExpressionLink> GetLeftMembers(IGlobalExpressionLinksManager linksManager)
    {
      // Only parameters whose Usage flags include Returned are offered as assignable members.
      var inLinks = this.GetActionParametersLinks(p => p.Usage.HasFlag(ActionParameterUsingType.Returned));
      var globalContexts = linksManager.GetLinks(GlobalExpressionLinks.GlobalContextsForClient);

      // Union drops links that appear both among the parameters and among the global contexts.
      return inLinks.Union(globalContexts).ToArray();
    }

    public override IEnumerable<TypedExpressionLink> GetRightLinks(IGlobalExpressionLinksManager linksManager)
    {
      return linksManager.GetTypedLinks(GlobalExpressionLinks.GlobalContextsForClient).ToArray();
    }

    protected override FilterJsonSerializationContext GetFilterSetSerializationContext(Module context, LinkContext search, LinkContext filter)
    {
      // Writing filters can refer to parameters, global contexts and permissions, but reading
      // resolves only global contexts; this side passes true to GetGlobalContexts, where the
      // server passes false.
      var serializerForeignMembers = Links.ActionParameters(Parameters, null, search, filter)
        .GlobalContexts(context.GetGlobalContexts(true), search: search, filter: filter)
        .Permissions(context.GlobalPermissions, search: search, filter: filter);

      var deserializeForeignMembers = Links.Default()
        .GlobalContexts(context.GetGlobalContexts(true), search: search, filter: filter);

      return new FilterJsonSerializationContext(
        context.GetTypesManager(),
        serializerForeignMembers,
        deserializeForeignMembers,
        EnumMemberGuidSerialization.CreateTryResolveEnumMemberConstant(context));
    }
  }
}
