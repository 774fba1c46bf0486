using System;
using System.Linq;

namespace SolveLix.CodeCruiser.Services.Contracts.Configuration;

/// <summary>
/// The AI providers the user can pick: the product's AI service, reached through the signed-in
/// account, and a custom OpenAI-compatible endpoint with the user's own key.
/// </summary>
public static class AiProviderCatalog
{
    private const string DefaultProfileId = "codecruiser";
    private const string CustomProfileId = "custom";

    private static readonly AiProviderDefinition[] Providers =
    {
        new AiProviderDefinition { Id = DefaultProfileId, DisplayName = "Code Cruiser AI" },
        new AiProviderDefinition { Id = CustomProfileId, DisplayName = "Custom (OpenAI-compatible)", EndpointEditable = true, ShowApiVersion = true }
    };

    /// <summary>
    /// The catalog's spelling of the id (matched ignoring case and surrounding blanks); a blank or
    /// unknown id gives the default provider.
    /// </summary>
    public static string NormalizeProfileId(string profileId) =>
        Providers.FirstOrDefault(p => string.Equals(p.Id, profileId?.Trim(), StringComparison.OrdinalIgnoreCase))?.Id
        ?? DefaultProfileId;

    public static bool IsCustom(string profileId) => NormalizeProfileId(profileId) == CustomProfileId;
}
