using Microsoft.Extensions.DependencyInjection;

namespace TemplateBuilder;

public static class TemplateBuilderDependencyExtensions
{
    /// <summary>
    /// Registers nothing: the export creates the copy and replacement managers itself.
    /// </summary>
    public static void AddTemplateBuilderDependencies(this IServiceCollection services)
    {
    }
}
