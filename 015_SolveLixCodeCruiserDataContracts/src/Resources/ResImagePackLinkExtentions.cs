/*
 * Groups PNG icon files into image packs, based on a size suffix at the end of each file name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Contracts.Resources
{
	public static class ResImagePackLinkExtentions
	{
		public static ResImagePackLink GetImagePackLink(string file)
		{
			// The extension check ignores case. "save24.png" gives pack "save", while "save.png"
			// or "save24.jpg" gives Default. A file named just "16.png" gives an empty base name.
			if (string.Equals(Path.GetExtension(file), ".png", System.StringComparison.OrdinalIgnoreCase) && Path.GetFileNameWithoutExtension(file) is string n
				&& !string.IsNullOrEmpty(n) && (n.EndsWith("16") || n.EndsWith("24") || n.EndsWith("32") || n.EndsWith("48")))
			{
				return new ResImagePackLink(n.Remove(n.Length - 2));
			}

			return ResImagePackLink.Default;
		}

		public static IEnumerable<ResImagePackLink> GetImagePacks(this IEnumerable<ResFileLink> links)
		{
			// Files that do not match are dropped as Default. Duplicate packs are removed, and the
			// rest are sorted by NameBase.
			return links.Select(l => GetImagePackLink(l.File)).Where(p => p != ResImagePackLink.Default).Distinct().OrderBy(p => p.NameBase);
		}
	}
}
