/*
 * Reads values from a .resources stream embedded in an assembly, loading it into a ResourceSet on
 * the first lookup and caching it. The manifest name is either given in full or formed by
 * prefixing the assembly's simple name. Lookups return null when the stream or the entry is
 * missing. The typed lookup also returns null when the entry has a different type.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;

namespace BusinessFramework.Contracts.Utils.Resources
{
	public sealed class ResourceExtractor
	{
		private readonly Assembly m_assembly;
		private readonly string m_resourcePath;

		private ResourceSet m_resSet;

		/// <summary>
		/// GetCallingAssembly captures the assembly whose code invoked this constructor.
		/// </summary>
		public ResourceExtractor(string resourcePath) : this(Assembly.GetCallingAssembly(), resourcePath, false)
		{
		}

		public ResourceExtractor(string resourcePath, bool isFullPath) : this(Assembly.GetCallingAssembly(), resourcePath, isFullPath)
		{
		}

		public ResourceExtractor(Assembly assembly, string resourcePath) : this(assembly, resourcePath, false)
		{
		}

		public ResourceExtractor(Assembly assembly, string resourcePath, bool isFullPath)
		{
			if (string.IsNullOrEmpty(resourcePath))
			{
				throw new ArgumentException("Wrong value", "resourcePath");
			}
			m_assembly = assembly ?? throw new ArgumentNullException("assembly");
			if (isFullPath)
			{
				m_resourcePath = resourcePath;
			}
			else
			{
				// No separator is added: assembly "App" with ".Strings.resources" gives
				// "App.Strings.resources".
				m_resourcePath = assembly.GetName().Name + resourcePath;
			}
		}

		public Assembly Assembly
		{
			get { return m_assembly; }
		}

		public string ResourcePath
		{
			get { return m_resourcePath; }
		}

		public string GetStringFromResources(string resourceName, params object[] args)
		{
			string result = GetResource<string>(resourceName);
			// Formatting happens only when arguments are supplied, so braces in text fetched
			// without arguments are returned untouched.
			if (result != null && args.Length > 0)
			{
				result = string.Format(result, args);
			}
			return result;
		}

		public object GetResource(string resourceName)
		{
			return Init() ? m_resSet.GetObject(resourceName) : null;
		}

		public T GetResource<T>(string resourceName) where T:class
		{
			return Init() ? m_resSet.GetObject(resourceName) as T : null;
		}

		public object TryGetResource(string resourceName, out object resource)
		{
			resource = GetResource(resourceName);
			return resource != null;
		}

		public bool TryGetResource<T>(string resourceName, out T resource) where T : class
		{
			resource = GetResource<T>(resourceName);
			return resource != null;
		}

		public bool Contains(string resourceName)
		{
			// An entry that is present but holds null counts as absent.
			return GetResource(resourceName) != null;
		}

		private bool Init()
		{
			// A loaded set is reused. If the stream is missing, every call repeats the manifest
			// lookup.
			if(m_resSet != null)
			{
				return true;
			}
			Stream stream = Assembly.GetManifestResourceStream(ResourcePath);
			if(stream != null)
			{
				m_resSet = new ResourceSet(stream);
			}
			return m_resSet != null;
		}
	}
}
