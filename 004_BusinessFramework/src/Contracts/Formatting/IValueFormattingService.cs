/*
 * Singleton service that lists value formats and finds one by its integer key.
 */
using System.Collections.Generic;

using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Contracts.Formatting;

[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IValueFormattingService
{
    ValueFormatting Get(int key);

    IReadOnlyCollection<ValueFormatting> Formats { get; }
}
