using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;

using IResourceManager = SolveLix.CodeCruiser.Data.Contracts.Resources.IResourceManager;
using Size = System.Drawing.Size;
using ImageFormat = System.Drawing.Imaging.ImageFormat;

namespace SolveLix.CodeCruiser.ViewModels.Common {
	/// <summary>
	///    This class facilitates image link management.
	/// </summary>
	public sealed class ViewResourceManager : IViewResourceManager {
		/// <summary>   The images. </summary>
		private readonly Lazy<ObservableCollection<ResLinkImagePreview>> _images;

		/// <summary>   The icons. </summary>
		private readonly Lazy<ObservableCollection<ResLinkImagePreview>> _icons;

		/// <summary>   Initializes a new instance of the ViewResourceManager class. </summary>
		/// <param name="manager">  The manager. </param>
		public ViewResourceManager(IResourceManager manager) {
			Manager = manager;

			// Both collections are built on first access only, so no previews are rendered until a
			// view asks for them; ExecutionAndPublication makes concurrent first reads share one
			// build.
			_images = new Lazy<ObservableCollection<ResLinkImagePreview>>(() => InitializeCollection(Manager.Images), LazyThreadSafetyMode.ExecutionAndPublication);
			_icons = new Lazy<ObservableCollection<ResLinkImagePreview>>(() => InitializeCollection(Manager.Icons), LazyThreadSafetyMode.ExecutionAndPublication);
		}

		/// <summary>   Gets the images. </summary>
		/// <value> The images. </value>
		public ObservableCollection<ResLinkImagePreview> Images {
			get { return _images.Value; }
		}

		/// <summary>   Gets the icons. </summary>
		/// <value> The icons. </value>
		public ObservableCollection<ResLinkImagePreview> Icons {
			get { return _icons.Value; }
		}

		/// <summary>   Gets or sets the manager. </summary>
		/// <value> The manager. </value>
		private IResourceManager Manager { get; set; }

		/// <summary>   Adds the given resources. </summary>
		/// <param name="files">    A variable-length parameters list containing files. </param>
		public void AddResources(params String[] files) {
			foreach (var file in files) {
				var link = Manager.AddResource(file);

				//Check if this collection is there & add if required
				var collection = GetCollection(link);
				// Files whose extension maps to neither images nor icons are still added to the
				// manager; they just get no preview.
				if (collection == null)
					continue;

				// A collection not yet created will load the new link itself from the manager on
				// first access, so adding it here would make it appear twice.
				if (!collection.IsValueCreated)
					continue;

				// Any preview already holding this link is dropped first, so re-adding a file
				// replaces its thumbnail rather than listing it twice.
				var existing = collection.Value.FirstOrDefault(linkP => linkP.Link == link);
				if (existing != null)
					collection.Value.Remove(existing);
				collection.Value.Add(GetImagePreview(link));
			}
		}

		/// <summary>   Removes the given resources described by args. </summary>
		/// <param name="links">    A variable-length parameters list containing Image links. </param>
		public void RemoveResources(params ResFileLink[] links) {
			foreach (var link in links) {
				// Only links the manager actually removed are taken out of the preview lists.
				if (!Manager.RemoveResource(link))
					continue;

				//Check if this collection is there & remove image
				var group = GetCollection(link);
				if (group == null)
					continue;
				// An uncreated collection will read the manager's current state when first
				// accessed, so there is nothing to remove yet.
				if (!group.IsValueCreated)
					continue;
				var existing = group.Value.FirstOrDefault(linkP => linkP.Link == link);
				if (existing != null)
					group.Value.Remove(existing);
			}
		}

		/// <summary>   Gets the collection for the link's resource group. </summary>
		/// <param name="link"> The link. </param>
		/// <returns>   The collection, or null if the group has none. </returns>
		private Lazy<ObservableCollection<ResLinkImagePreview>> GetCollection(ResFileLink link) {
			switch (ResourceGroupHelper.GetResourceGroupByFileExtension(link.File)) {
				case ResourceGroup.Images:
					return _images;
				case ResourceGroup.Icons:
					return _icons;
				default:
					return null;
			}
		}

		/// <summary>   Gets image preview. </summary>
		/// <param name="link"> The link. </param>
		/// <returns>   The image preview. </returns>
		public ResLinkImagePreview GetImagePreview(ResFileLink link) {
			using (var resourceStream = Manager.GetResource(link)) {
				// Only SVG needs rasterizing; every other format is handed to the preview as the
				// raw resource stream.
				if (link.GetFileExtension() != ".svg") {
					return new ResLinkImagePreview(link, resourceStream);
				} else {
					var svg = Svg.SvgDocument.Open<Svg.SvgDocument>(resourceStream);

					var width = 128;
					var height = width;

					var size = Size.Round(svg.GetDimensions());

					// The longer side stays at 128 and the other is scaled to keep the aspect
					// ratio, e.g. 200x100 gives width 128, height 64. An SVG with a zero dimension
					// keeps the square default size.
					if (size.Width <= 0 || size.Height <= 0) {
						// keep the default size
					} else if (size.Height > size.Width) {
						height = width * size.Width / size.Height;
					} else {
						width = height * size.Height / size.Width;
					}

					// Draw takes the raster width first, so width and height are swapped relative
					// to their names here; together with the swapped formulas above this yields
					// the intended proportions.
					var image = svg.Draw(height, width);

					using (var memoryStream = new MemoryStream()) {
						image.Save(memoryStream, ImageFormat.Png);
						// The stream is rewound so the preview reads the PNG from the start; the
						// preview must consume it before the using block disposes it.
						memoryStream.Position = 0;

						return new ResLinkImagePreview(link, memoryStream);
					}
				}
			}
		}

		/// <summary>   Initializes this object. </summary>
		/// <param name="group">    The group. </param>
		/// <returns>   An ObservableCollection&lt;ResLinkImagePreview&gt; </returns>
		private ObservableCollection<ResLinkImagePreview> InitializeCollection(IEnumerable<ResFileLink> group) {
			// Every link is rendered eagerly here, so one unreadable resource fails the whole
			// collection load.
			return new ObservableCollection<ResLinkImagePreview>(group.Select(GetImagePreview));
		}
	}
}
