/*
 * An image group that loads images from this assembly. It passes the group name's Name, the given
 * filePartFormat and a bitmap cache option to AssemblyImageGroup, and the cache option defaults to
 * OnLoad when none is supplied.
 */
using System.Reflection;
using System.Windows.Media.Imaging;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.ViewModels;
using SolveLix.Windows.Contracts.Images;

namespace SolveLix.CodeCruiser.Windows.v2.Images;

[ResolveDependencyIgnore(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class CommonImageGroup : AssemblyImageGroup {
    public CommonImageGroup(ImageGroupName imageGroupName, string filePartFormat,
        BitmapCacheOption cacheOption = BitmapCacheOption.OnLoad) : base(imageGroupName.Name,
        Assembly.GetExecutingAssembly(), filePartFormat, cacheOption) { }
}
