/*
 * Supplies the window resources with one dictionary, chosen by the ShowIcons option: a with-icons
 * version or a without-icons version. The base class receives a factory instead of dictionaries,
 * so ShowIcons is read, and the iterator creates the dictionary, only when that factory is invoked
 * and enumerated. The assembly name is read at run time, so the URI follows whatever name the
 * assembly is built with.
 */
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.Windows.Dialogs;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace SolveLix.CodeCruiser.Windows.v2.WindowResources
{
    public sealed class CommonWindowsResources : SolveLix.Windows.Dialogs.WindowResources
    {                    
        public CommonWindowsResources(AppOptions options) : base(() => CreateResources(options.ShowIcons))
        {
        }

        private static IEnumerable<ResourceDictionary> CreateResources(bool withIcons)
        {
            yield return new ResourceDictionary
            {
                Source = new Uri($"pack://application:,,,/{Assembly.GetExecutingAssembly().GetName().Name};component/WindowResources/{(withIcons ? "With" : "Without")}IconsDictionary.xaml")
            };
        }
    }
}
