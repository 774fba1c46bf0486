/*
 * Assigns resource files to groups by their extension, compared case-insensitively.
 */
using System.IO;

namespace SolveLix.CodeCruiser.Data.Contracts.Resources
{
    public static class ResourceGroupHelper
    {
        public static ResourceGroup GetResourceGroupByFileExtension(string fileName)
        {
            // A missing name means no group at all, while a name without an extension still falls
            // into Misc.
            if (string.IsNullOrEmpty(fileName))
                return ResourceGroup.None;

            string fileExtension = Path.GetExtension(fileName);

            if (string.IsNullOrEmpty(fileExtension))
                return ResourceGroup.Misc;

            // Example: "logo.PNG" gives Images, "app.ico" gives Icons and "notes.txt" gives Misc.
            switch (fileExtension.ToLower())
            {
                case ".resx":
                    return ResourceGroup.Strings;
                case ".ico":
                    return ResourceGroup.Icons;
                case ".png":
                case ".jpg":
                case ".jpeg":
                case ".svg":
                    return ResourceGroup.Images;
                default:
                    return ResourceGroup.Misc;
            }
        }

        public static ResourceGroup GetResourceGroup(this ResFileLink link)
        {
            return GetResourceGroupByFileExtension(link.File);
        }
    }
}
