using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Templates
{
	/// <summary>
	///     Implementation of <see cref="IPlatform"/>
	/// </summary>
	public class WinFormsPlatform : IPlatform
	{
		private WinFormsPlatform()
		{
		}

		/// <summary>
		///		Singleton
		/// </summary>
		static WinFormsPlatform()
		{
			// The static constructor runs once per app domain, so every caller shares this one
			// instance; the private constructor keeps others from making more.
			Instance = new WinFormsPlatform();
		}

		/// <summary>
		///     Singleton Instance for this platform
		/// </summary>
		public static IPlatform Instance { get; }

		/// <summary>
		///     <inheritdoc cref="IPlatform.Name" />
		/// </summary>
		public string Name => "WinForms";

		/// <summary>
		///     <inheritdoc cref="IPlatform.PlatformType" />
		/// </summary>
		public PlatformTypes PlatformType => PlatformTypes.Code;
	}
}
