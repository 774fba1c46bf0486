using System;
using System.IO;
using System.Reflection;

namespace BusinessFramework.Contracts.Utils.Resources
{
	/// <summary>
	/// Reads embedded files named "&lt;assembly name&gt;&lt;resourcePath&gt;&lt;file name&gt;" from one assembly.
	/// </summary>
	public sealed class ResourceFileExtractor
	{
		private readonly Assembly _assembly;
		private readonly string _resourcePath;

		/// <summary>
		/// Without an explicit assembly, the assembly whose code calls this constructor is used.
		/// </summary>
		public ResourceFileExtractor(string resourcePath) : this(Assembly.GetCallingAssembly(), resourcePath)
		{
		}

		public ResourceFileExtractor(Assembly assembly, string resourcePath)
		{
			_assembly = assembly ?? throw new ArgumentNullException(nameof(assembly));
			_resourcePath = assembly.GetName().Name + resourcePath;
		}

		/// <summary>
		/// The caller owns the stream. A missing file throws when <paramref name="throwIfMissing"/>
		/// is set, else gives null.
		/// </summary>
		public Stream ReadFileFromResToStream(string fileName, bool throwIfMissing)
		{
			var stream = _assembly.GetManifestResourceStream(_resourcePath + fileName);
			if (stream == null && throwIfMissing)
			{
				throw new FileNotFoundException($"Resource '{_resourcePath + fileName}' not found in {_assembly.GetName().Name}");
			}
			return stream;
		}
	}
}
