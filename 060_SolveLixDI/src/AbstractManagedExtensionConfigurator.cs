/*
 * Finds registrator extensions in a directory through MEF and hands each one to a subclass. The
 * constructor only builds the catalog and the container; nothing is loaded until Configure()
 * composes this instance, which fills the imported sequence, and then calls the abstract Configure
 * once per registrator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using SolveLix.DI.Contracts;

namespace SolveLix.DI
{
	public abstract class AbstractManagedExtensionConfigurator<T> : IDisposable where T : IManagedExtensionRegistrator
	{
		private readonly DirectoryCatalog _directoryCatalog;
		private readonly CompositionContainer _compositionContainer;
		protected readonly IContainerRegistrator ContainerRegistrator;

		[ImportMany]
		private IEnumerable<T> _managedExtensionRegistrators;

		protected abstract void Configure(T registrator);

		protected AbstractManagedExtensionConfigurator(string extensionsPath, string searchPattern, IContainerRegistrator containerRegistrator)
		{
			ContainerRegistrator=containerRegistrator;

			_directoryCatalog=new DirectoryCatalog(extensionsPath, searchPattern);
			_compositionContainer=new CompositionContainer(_directoryCatalog);
		}

		public void Dispose()
		{
			_compositionContainer?.Dispose();
			_directoryCatalog?.Dispose();
		}

		public void Configure()
		{
			// Must run first, because the imported field stays null until composition fills it.
			_compositionContainer.ComposeParts(this);

			foreach(var registrator in _managedExtensionRegistrators)
			{
				Configure(registrator);
			}
		}
	}
}
