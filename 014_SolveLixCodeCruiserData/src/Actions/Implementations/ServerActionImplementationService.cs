/*
 * Service holding server action implementations; it adds a route name taken from the code name and
 * attaches the converter with the server element type.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.Data.Contracts.Serialization;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Actions.Implementations
{
  [Serializable]
  public sealed class ServerActionImplementationService : ActionImplementationService<ServerActionImplementation>
  {
    public ServerActionImplementationService()
    {
    }

    private ServerActionImplementationService(ServerActionImplementationService origin)
      : base(origin)
    {
    }

    [JsonPropertyName("actions"), JsonPropertyOrder(10), JsonInclude]
    [ListAsObjectJsonConverter(typeof(ServerActionImplementation))]
    internal override List<ServerActionImplementation> ImplementationsForSerialization
    {
      get { return base.ImplementationsForSerialization; }
      set { base.ImplementationsForSerialization = value; }
    }
    [JsonIgnore]
    public string RouteName
    {
      // Lower-cases CodeName with invariant culture, so a name of "Orders" gives "ordersservice"
      // if ToPascalCase leaves "OrdersService" unchanged.
      get { return CodeName.ToLowerInvariant(); }
    }

    public override IActionImplementationService Clone()
    {
      return new ServerActionImplementationService(this);
    }
  }
}
