/*
 * Service holding client action implementations; it differs from the base only in the JSON
 * converter on its list and in cloning its own type.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.Data.Contracts.Serialization;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Actions.Implementations
{
  [Serializable]
  public sealed class ClientActionImplementationService : ActionImplementationService<ClientActionImplementation>
  {
    public ClientActionImplementationService()
    {
    }

    private ClientActionImplementationService(ClientActionImplementationService origin)
      : base(origin)
    {
    }

    /// <summary>
    /// The override exists only to attach the converter with the concrete element type; the name
    /// and order match the base, and both accessors just delegate.
    /// </summary>
    [JsonPropertyName("actions"), JsonPropertyOrder(10), JsonInclude]
    [ListAsObjectJsonConverter(typeof(ClientActionImplementation))]
    internal override List<ClientActionImplementation> ImplementationsForSerialization
    {
      get { return base.ImplementationsForSerialization; }
      set { base.ImplementationsForSerialization = value; }
    }

    public override IActionImplementationService Clone()
    {
      return new ClientActionImplementationService(this);
    }

  }
}
