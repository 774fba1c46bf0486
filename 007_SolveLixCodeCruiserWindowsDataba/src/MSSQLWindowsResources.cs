using System;
using System.Collections.Generic;
using System.Windows;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.Database.MSSQL;

/// <summary>
/// Merges MSSQLViewDictionary.xaml into the dialogs, so the import wizard shows the Microsoft SQL Server
/// connection settings view for the platform's connection settings view model.
/// </summary>
public sealed class MSSQLWindowsResources : WindowResources
{
    public MSSQLWindowsResources() : base(CreateResources) { }

    private static IEnumerable<ResourceDictionary> CreateResources()
    {
        yield return new ResourceDictionary
        {
            Source = new Uri("pack://application:,,,/SolveLix.CodeCruiser.Windows.Database.MSSQL;component/src/MSSQLViewDictionary.xaml")
        };
    }
}
