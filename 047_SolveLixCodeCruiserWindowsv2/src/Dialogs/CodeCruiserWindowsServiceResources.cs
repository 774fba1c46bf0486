/*
 * Hands the dialog and wizard view dictionaries to the base WindowResources as a generator
 * delegate. Each dictionary is loaded through a pack URI into this assembly, so both XAML files
 * must be built into it under Dialogs/.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using SolveLix.Windows.Dialogs;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs;

public sealed class CodeCruiserWindowsServiceResources : SolveLix.Windows.Dialogs.WindowResources {
    public CodeCruiserWindowsServiceResources() : base(CreateResources) { }

    /// <summary>
    /// Because this is an iterator, the dictionaries are created only when the sequence is
    /// enumerated, and afresh on each enumeration.
    /// </summary>
    private static IEnumerable<ResourceDictionary> CreateResources() {
        yield return new ResourceDictionary {
            Source = new Uri(
                @"pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name +
                @";component/Dialogs/DialogsViewDictionary.xaml")
        };
        yield return new ResourceDictionary {
            Source = new Uri(
                @"pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name +
                @";component/Dialogs/WizardsViewDictionary.xaml")
        };
    }
}
