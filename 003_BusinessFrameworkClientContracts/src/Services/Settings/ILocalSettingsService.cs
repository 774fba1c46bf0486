/*
 * Contract, tagged with the singleton lifetime, for local settings such as culture, currency
 * format, refresh period, style and views, with Save and Reset calls.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Settings;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface ILocalSettingsService
{
    string Culture { get; set; }

    string CurrencyFormat { get; set; }

    bool ReportSystemReadOnly { get; set; }

    int AutoRefreshPeriodInHours { get; set; }

    bool NotifyBeforeRefresh { get; set; } 

    string ApplicationStyle { get; set; }

    string LastView { get; set; }

    string DefaultViews { get; set; }

    /// <summary>
    /// ReleaseNotesPath has only a getter, while every other setting here can be read and written.
    /// </summary>
    string ReleaseNotesPath { get; }

    void Save();

    void Reset();
}
