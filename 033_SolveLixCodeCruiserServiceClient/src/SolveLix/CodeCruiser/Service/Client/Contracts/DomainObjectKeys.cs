/*
 * Assigns a fixed integer key to each of 49 names, rising from 29 to 613 with gaps between them.
 * Each name here also has a nested class of the same name in DomainObjectPropertyKeys. That
 * class's property keys lie above this key and below the next one.
 */
namespace SolveLix.CodeCruiser.Service.Client.Contracts
{
	/// <summary>
	/// Only constants live here, so the abstract modifier blocks creating instances. C# copies
	/// const values into calling assemblies at compile time, so changing a number means those
	/// callers must be rebuilt.
	/// </summary>
	public abstract class DomainObjectKeys
	{
		public const int TariffPrice = 29;
		public const int BuilderLease = 46;
		public const int Currency = 55;
		public const int BuildTask = 61;
		public const int Period = 96;
		public const int SysResetPasswordToken = 105;
		public const int SysRole = 121;
		public const int UserTariff = 133;
		public const int SysUser = 153;
		public const int TicketComment = 174;
		public const int SysRolePermission = 192;
		public const int Feature = 201;
		public const int PaymentAgent = 208;
		public const int SysOperationLock = 214;
		public const int TariffFeature = 226;
		public const int SysUserRole = 238;
		public const int SysPermission = 247;
		public const int TicketStatus = 260;
		public const int SysSetting = 266;
		public const int TariffPromo = 276;
		public const int Tariff = 292;
		public const int BuildOption = 308;
		public const int PaymentStatus = 322;
		public const int BuildTaskStage = 333;
		public const int SysSettingProperty = 339;
		public const int Ticket = 351;
		public const int BuildTaskStatus = 362;
		public const int Region = 372;
		public const int Payment = 378;
		public const int Unit = 392;
		/// <summary>
		/// From here on the names mostly end in Query; ApplyPromo at 412 sits among them without
		/// that suffix.
		/// </summary>
		public const int TicketCommentQuery = 398;
		public const int ApplyPromo = 412;
		public const int SupportTeamQuery = 416;
		public const int UserQuery = 423;
		public const int TariffOptionQuery = 433;
		public const int UserTariffQuery = 438;
		public const int PaymentQuery = 463;
		public const int UserRoleQuery = 478;
		public const int TariffPriceQuery = 488;
		public const int PromoQuery = 499;
		public const int BuildsByMonthQuery = 509;
		public const int UserTariffFeatureQuery = 517;
		public const int PaymentByMonthQuery = 531;
		public const int LeadQuery = 538;
		public const int RolePermissionQuery = 554;
		public const int TicketQuery = 566;
		public const int UserBuildTaskQuery = 577;
		public const int TariffFeatureQuery = 605;
		public const int TariffQuery = 613;
	}
}
