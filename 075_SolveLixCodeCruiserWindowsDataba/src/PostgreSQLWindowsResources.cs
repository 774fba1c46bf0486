using System;
using System.Collections.Generic;
using System.Windows;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.Database.PostgreSQL;

/// <summary>
/// Merges PostgreSQLViewDictionary.xaml into the dialogs, so the import wizard shows the PostgreSQL
/// connection settings view for the platform's connection settings view model.
/// </summary>
public sealed class PostgreSQLWindowsResources : WindowResources
{
    public PostgreSQLWindowsResources() : base(CreateResources) { }

    private static IEnumerable<ResourceDictionary> CreateResources()
    {
        yield return new ResourceDictionary
        {
            Source = new Uri("pack://application:,,,/SolveLix.CodeCruiser.Windows.Database.PostgreSQL;component/src/PostgreSQLViewDictionary.xaml")
        };
    }
}
