using System;
using System.Collections.Generic;
using System.Windows;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.Database.Oracle;

/// <summary>
/// Merges OracleViewDictionary.xaml into the dialogs, so the import wizard shows the Oracle
/// connection settings view for the platform's connection settings view model.
/// </summary>
public sealed class OracleWindowsResources : WindowResources
{
    public OracleWindowsResources() : base(CreateResources) { }

    private static IEnumerable<ResourceDictionary> CreateResources()
    {
        yield return new ResourceDictionary
        {
            Source = new Uri("pack://application:,,,/SolveLix.CodeCruiser.Windows.Database.Oracle;component/src/OracleViewDictionary.xaml")
        };
    }
}
