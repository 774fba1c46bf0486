using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.Configuration;

/// <summary>
/// Describes one AI provider the user can pick in Settings: how it is reached
/// (protocol and endpoint) and which models it offers.
/// </summary>
public sealed class AiProviderDefinition
{
    /// <summary>Stable identifier of the provider.</summary>
    public string Id { get; set; } = string.Empty;

    /// <summary>Text shown in the provider picker.</summary>
    public string DisplayName { get; set; } = string.Empty;

    /// <summary>Wire protocol identifier (for example OpenAiCompatible).</summary>
    public string Protocol { get; set; } = "OpenAiCompatible";

    /// <summary>Endpoint used when the user has not overridden it.</summary>
    public string DefaultEndpoint { get; set; } = string.Empty;

    /// <summary>Models offered for the provider.</summary>
    public IReadOnlyList<string> Models { get; set; } = Array.Empty<string>();

    /// <summary>Whether the endpoint field is editable for this provider.</summary>
    public bool EndpointEditable { get; set; }

    /// <summary>Whether the Settings model row offers an API version editor for this provider.</summary>
    public bool ShowApiVersion { get; set; }
}
