/*
 * Derives image pack links from resource file names and collects the distinct packs from a set of
 * resource files. PNG files must end in a size suffix, which is stripped; SVG names are used
 * whole. Every other case yields the default link, which the collector filters out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Contracts.Resources
{
    public static class ResImagePackLinkExtensions
    {
        extension(ResImagePackLink link)
        {
            /// <summary>
            /// True when the link names no image; a link never set (null) is the default too.
            /// </summary>
            public bool IsDefault => string.IsNullOrEmpty(link?.NameBase);
        }

        public static ResImagePackLink GetImagePackLink(this string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);

            // The extension is lowercased, so ".PNG" matches too.
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                    // A PNG name must end in 16, 24, 32 or 48; otherwise it is not part of a pack.
                    if (string.IsNullOrEmpty(name) || !(name.EndsWith("16") || name.EndsWith("24") || name.EndsWith("32") || name.EndsWith("48")))
                        return ResImagePackLink.Default;
                    // Removes the two size digits: "save24.png" gives "save".
                    return new ResImagePackLink(name.Remove(name.Length - 2));
                case ".svg":
                    return new ResImagePackLink(name);
                default:
                    return ResImagePackLink.Default;
            }
        }

        public static IEnumerable<ResImagePackLink> GetImagePacks(this IEnumerable<ResFileLink> links)
        {
            // Default links are dropped, Distinct uses the default equality of ResImagePackLink,
            // and the result is sorted by NameBase.
            return links.Select(l => GetImagePackLink(l.File)).Where(p => !p.IsDefault).Distinct().OrderBy(p => p.NameBase);
        }
    }
}
