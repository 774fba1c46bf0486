using System;

namespace VelveLia.Extensions.DependencyInjection; 

/// <summary>
/// Время жизни сервиса в контейнере зависимостей.
/// </summary>
internal enum ResolveDependencyLifetime
{
    /// <summary>
    /// В рамках "скоупа" - обычно это "сессия" пользователя - один экземпляр сервиса.
    /// </summary>
    ResolveDependencyScoped = 1,

    /// <summary>
    /// В рамках всего "скоупа" - обычно это "запуска приложения" - синглтон.
    /// </summary>
    ResolveDependencySingleton = 2,
}

#pragma warning disable CS9113 // Parameter is unread.
/// <summary>
/// Атрибут для интерфейса (сервиса) - указывает время жизни экземпляра.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
internal sealed class ResolveDependencyAttribute(
        ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        : Attribute;
#pragma warning restore CS9113 // Parameter is unread.
