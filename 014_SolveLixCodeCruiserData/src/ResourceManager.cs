/*
 * Keeps two observable lists, images and icons, in step with a Solution's resource store so bound
 * views can react to changes. Both lists are filled from the solution in the constructor. After
 * that, each add or remove goes to the solution first and is then mirrored into the list chosen by
 * ResourceGroupHelper. Reading a stream is passed straight to the solution, and enumeration yields
 * the union of both lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

using SolveLix.CodeCruiser.Data.Contracts.Resources;

namespace SolveLix.CodeCruiser.Data
{
    public sealed class ResourceManager : IResourceManager, IEnumerable<ResFileLink>
    {
        private readonly Solution _solution;
        private readonly ObservableCollection<ResFileLink> _images;
        private readonly ObservableCollection<ResFileLink> _icons;

        public ResourceManager(Solution solution)
        {
            _solution = solution;
            // The lists are snapshots taken here; links added to the solution without going
            // through this manager are not picked up later.
            _images = new ObservableCollection<ResFileLink>(solution.GetResourceLinks(ResourceGroup.Images));
            _icons = new ObservableCollection<ResFileLink>(solution.GetResourceLinks(ResourceGroup.Icons));
        }

    public ObservableCollection<ResFileLink> Images => _images;

    public ObservableCollection<ResFileLink> Icons => _icons;
        public ResFileLink AddResource(string filePath)
        {
            var link = _solution.AddResource(filePath);
            // A link whose group is neither Images nor Icons is stored by the solution but appears
            // in neither list.
            AddToCollection(link);
            return link;
        }

        public ResFileLink AddResource(string fileName, Stream stream)
        {
            var link = _solution.AddResource(fileName, stream);
            AddToCollection(link);
            return link;
        }

        public bool RemoveResource(ResFileLink link)
        {
            var removed = _solution.RemoveResource(link);
            // The list is changed only when the solution reports that the removal succeeded, so a
            // failed removal leaves the list and the solution matching.
            if (removed)
            {
                RemoveFromCollection(link);
            }

            return removed;
        }

        public Stream GetResource(ResFileLink link)
        {
            return _solution.GetResource(link);
        }

        private void AddToCollection(ResFileLink link)
        {
            var group = ResourceGroupHelper.GetResourceGroup(link);
            switch (group)
            {
                case ResourceGroup.Images:
                    _images.Add(link);
                    break;
                case ResourceGroup.Icons:
                    _icons.Add(link);
                    break;
            }
        }

        private void RemoveFromCollection(ResFileLink link)
        {
            var group = ResourceGroupHelper.GetResourceGroup(link);
            switch (group)
            {
                case ResourceGroup.Images:
                    _images.Remove(link);
                    break;
                case ResourceGroup.Icons:
                    _icons.Remove(link);
                    break;
            }
        }

        public IEnumerator<ResFileLink> GetEnumerator()
        {
            // Union yields images first, then icons, and skips any link equal to one already
            // yielded, so a link present in both lists appears once.
            return _images.Union(_icons).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
