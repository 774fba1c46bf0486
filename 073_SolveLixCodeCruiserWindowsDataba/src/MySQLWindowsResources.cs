using System;
using System.Collections.Generic;
using System.Windows;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.Database.MySQL;

/// <summary>
/// Merges MySQLViewDictionary.xaml into the dialogs, so the import wizard shows the MySQL
/// connection settings view for the platform's connection settings view model.
/// </summary>
public sealed class MySQLWindowsResources : WindowResources
{
    public MySQLWindowsResources() : base(CreateResources) { }

    private static IEnumerable<ResourceDictionary> CreateResources()
    {
        yield return new ResourceDictionary
        {
            Source = new Uri("pack://application:,,,/SolveLix.CodeCruiser.Windows.Database.MySQL;component/src/MySQLViewDictionary.xaml")
        };
    }
}
