/*
 * Resource view contract with observable image and icon collections for binding, plus methods to
 * add files, remove links and get one link's preview.
 */
using System.Collections.ObjectModel;
using SolveLix.CodeCruiser.Data.Contracts.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Resources
{
    public interface IViewResourceManager
    {
        ObservableCollection<ResLinkImagePreview> Images { get; }
        ObservableCollection<ResLinkImagePreview> Icons { get; }
        void AddResources(params string[] files);
        void RemoveResources(params ResFileLink[] links);
        ResLinkImagePreview GetImagePreview(ResFileLink link);
    }
}
