namespace SolveLix.ViewModels
{
    /// <summary>
    /// Name of an image group; full image names take the form "group|image".
    /// </summary>
    public sealed class ImageGroupName
    {
        public ImageGroupName(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string GetFullName(string imageName)
        {
            return Name + "|" + imageName;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
