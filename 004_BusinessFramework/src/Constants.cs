namespace BusinessFramework;

public static class Constants
{
	/// <summary>
	/// Const values are compiled into calling assemblies, so changing one requires rebuilding those
	/// callers.
	/// </summary>
	public abstract class Permissions
	{
		//Системные права
		public const int SettingManagement = 2;  //Разрешен доступ к настройкам
		public const int ReportManagement = 8;   //Разрешен доступ к отчетам
	}
}
