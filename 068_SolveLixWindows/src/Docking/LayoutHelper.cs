using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Telerik.Windows.Controls;

namespace SolveLix.Windows.Docking;

/// <summary>
/// Keeps the layout of a docking control in an XML file: the size of each split container and
/// whether each pane is hidden or selected.
/// </summary>
public sealed class LayoutHelper
{
    private readonly string _layoutFile;

    public LayoutHelper(string layoutFile)
    {
        _layoutFile = layoutFile;
    }

    /// <summary>
    /// Writes the layout, creating the file's folder when needed.
    /// </summary>
    public void SaveLayout(RadDocking docking)
    {
        var elements = Descendants(docking).ToList();
        var layout = new XElement("Layout",
            elements.OfType<RadSplitContainer>().Select(c => new XElement("SplitContainer",
                new XAttribute("Position", c.InitialPosition),
                new XAttribute("Width", c.ActualWidth.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("Height", c.ActualHeight.ToString(CultureInfo.InvariantCulture)))),
            elements.OfType<RadPane>().Select(p => new XElement("Pane",
                new XAttribute("Name", p.Name),
                new XAttribute("IsHidden", p.IsHidden),
                new XAttribute("IsSelected", p.IsSelected))));

        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_layoutFile)));
        layout.Save(_layoutFile);
    }

    private static IEnumerable<DependencyObject> Descendants(DependencyObject element)
    {
        foreach (var child in LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>())
        {
            yield return child;
            foreach (var descendant in Descendants(child))
            {
                yield return descendant;
            }
        }
    }
}
