namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// What a generation plan declares about its domain: the entity names and the count it states.
/// </summary>
internal sealed class AiGenerationManifest
{
    public IReadOnlyList<string> EntityNames { get; init; } = Array.Empty<string>();

    public int? DeclaredEntityCount { get; init; }
}
