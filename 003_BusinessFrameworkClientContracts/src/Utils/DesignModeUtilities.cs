/*
 * Design-mode check; IsInDesignMode returns false on every call.
 */
namespace BusinessFramework.Client.Contracts.Utils
{
	public static class DesignModeUtilities
	{
		private static bool? _isInDesignTime;

		public static bool IsInDesignMode()
		{
			return false;
		}
	}
}
