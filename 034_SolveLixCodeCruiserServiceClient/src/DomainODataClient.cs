/*
 * Translates between the full type names in the WebAPI.Contracts.DataObjects namespace and the
 * client classes in Client.Contracts.BusinessObjects, and supplies the entity data model that the
 * ODataClient base works with. ResolveTypeFromName maps a full server name to the client class
 * with the same simple name, and ResolveNameFromType does the reverse from a type's simple name.
 * The two switches list the same names in the same order, so each listed class round-trips: the
 * type resolved from a name turns back into that exact name. DomainODataClientFactory creates
 * instances from a root URI.
 */
namespace SolveLix.CodeCruiser.Service.Client.ServerServices
{	
	using System;
	using Microsoft.OData.Edm;
	using BusinessFramework.Client.Connection;
	
	/// <summary>
	/// Sealed, and it overrides only the model source and the two name-mapping hooks, so every
	/// other OData behaviour is inherited from ODataClient.
	/// </summary>
	public sealed class DomainODataClient : ODataClient
	{
		/// <summary>
		/// Hands the root URI to ODataClient unchanged and always passes the literal 0 as the
		/// second argument, so every instance is created with that same setting.
		/// </summary>
		public DomainODataClient(Uri rootUri)
			: base(rootUri, 0)
		{
		}

		/// <summary>
		/// Builds a new EdmModelReader and reads the model from it on each call. This override
		/// keeps no copy of the result, so repeated calls each construct a fresh reader.
		/// </summary>
		protected override IEdmModel GetEdmModel()
		{
			return  new SolveLix.CodeCruiser.Service.Contracts.OData.EdmModelReader().ReadModel();
		}

		/// <summary>
		/// Maps a full server type name to the matching client class by exact, case-sensitive
		/// comparison, because a C# switch on a string compares ordinally. For example,
		/// "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildTask" yields
		/// typeof(BuildTask) from Client.Contracts.BusinessObjects. By contrast, a lower-case
		/// "buildtask", a bare "BuildTask" or the same name under another namespace all fall to the
		/// default and yield null. A null typeName also reaches the default instead of throwing.
		/// </summary>
		protected override Type ResolveTypeFromName(String typeName)
		{
			// In each case, only the namespace part differs between the label and its result, and
			// the simple name stays identical. Adding a class means adding a case here and a
			// matching case in ResolveNameFromType; otherwise the mapping works in one direction
			// only.
			switch (typeName)
			{
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffPrice":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TariffPrice);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuilderLease":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuilderLease);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Currency":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.Currency);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildTask":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildTask);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Period":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.Period);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysResetPasswordToken":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.SysResetPasswordToken);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysRole":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.SysRole);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserTariff":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.UserTariff);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysUser":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.SysUser);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TicketComment":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TicketComment);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysRolePermission":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.SysRolePermission);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Feature":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.Feature);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.PaymentAgent":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.PaymentAgent);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysOperationLock":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.SysOperationLock);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffFeature":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TariffFeature);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysUserRole":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.SysUserRole);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysPermission":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.SysPermission);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TicketStatus":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TicketStatus);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysSetting":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.SysSetting);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffPromo":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TariffPromo);
				// Matching is on the whole string, so the full Tariff name lands here and not in
				// the TariffPrice, TariffFeature or TariffPromo cases, whose names begin the same
				// way.
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Tariff":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.Tariff);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildOption":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildOption);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.PaymentStatus":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.PaymentStatus);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildTaskStage":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildTaskStage);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysSettingProperty":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.SysSettingProperty);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Ticket":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.Ticket);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildTaskStatus":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildTaskStatus);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Region":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.Region);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Payment":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.Payment);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Unit":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.Unit);
				// The list continues with the classes whose names end in Query, and these are
				// resolved exactly like the classes above.
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TicketCommentQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TicketCommentQuery);
				// ApplyPromo has no Query suffix but sits among the query classes; a case's
				// position in the switch has no effect on which case matches.
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.ApplyPromo":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.ApplyPromo);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SupportTeamQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.SupportTeamQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.UserQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffOptionQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TariffOptionQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserTariffQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.UserTariffQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.PaymentQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.PaymentQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserRoleQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.UserRoleQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffPriceQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TariffPriceQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.PromoQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.PromoQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildsByMonthQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildsByMonthQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserTariffFeatureQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.UserTariffFeatureQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.PaymentByMonthQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.PaymentByMonthQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.LeadQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.LeadQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.RolePermissionQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.RolePermissionQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TicketQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TicketQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserBuildTaskQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.UserBuildTaskQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffFeatureQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TariffFeatureQuery);
				case "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffQuery":
					return typeof(SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.TariffQuery);
				// Any name not listed yields null instead of an exception, so the caller decides
				// how to handle an unknown type.
				default:
					return null;
			}
		}

		/// <summary>
		/// Gives the full server name for a client class by switching on Type.Name, which is the
		/// simple name without its namespace. For example, typeof(BusinessObjects.Payment) yields
		/// "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Payment". Because only the
		/// simple name is checked, a class called Payment from any namespace maps to that same
		/// server name. A nested class is likewise matched by its own name alone.
		/// </summary>
		protected override String ResolveNameFromType(Type type)
		{
			// A null type throws NullReferenceException when Name is read, before any case is
			// tried. Generic types have names such as List`1, which match no case and so yield
			// null.
			switch (type.Name)
			{
				// Labels are compared ordinally with Type.Name, so renaming a client class stops
				// it resolving even if its server counterpart keeps its name.
				case "TariffPrice":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffPrice";
				case "BuilderLease":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuilderLease";
				case "Currency":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Currency";
				case "BuildTask":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildTask";
				case "Period":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Period";
				case "SysResetPasswordToken":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysResetPasswordToken";
				case "SysRole":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysRole";
				case "UserTariff":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserTariff";
				case "SysUser":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysUser";
				case "TicketComment":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TicketComment";
				case "SysRolePermission":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysRolePermission";
				case "Feature":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Feature";
				case "PaymentAgent":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.PaymentAgent";
				case "SysOperationLock":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysOperationLock";
				case "TariffFeature":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffFeature";
				case "SysUserRole":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysUserRole";
				case "SysPermission":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysPermission";
				case "TicketStatus":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TicketStatus";
				case "SysSetting":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysSetting";
				case "TariffPromo":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffPromo";
				// Exact matching keeps the simple name Tariff apart from TariffPrice,
				// TariffFeature, TariffPromo and TariffQuery, each of which has its own case.
				case "Tariff":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Tariff";
				case "BuildOption":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildOption";
				case "PaymentStatus":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.PaymentStatus";
				case "BuildTaskStage":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildTaskStage";
				case "SysSettingProperty":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SysSettingProperty";
				case "Ticket":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Ticket";
				case "BuildTaskStatus":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildTaskStatus";
				case "Region":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Region";
				case "Payment":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Payment";
				case "Unit":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.Unit";
				// The classes with the Query suffix follow and are mapped the same way;
				// TicketCommentQuery, for instance, becomes the TicketCommentQuery name in
				// WebAPI.Contracts.DataObjects.
				case "TicketCommentQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TicketCommentQuery";
				case "ApplyPromo":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.ApplyPromo";
				case "SupportTeamQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.SupportTeamQuery";
				case "UserQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserQuery";
				case "TariffOptionQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffOptionQuery";
				case "UserTariffQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserTariffQuery";
				case "PaymentQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.PaymentQuery";
				case "UserRoleQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserRoleQuery";
				case "TariffPriceQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffPriceQuery";
				case "PromoQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.PromoQuery";
				case "BuildsByMonthQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.BuildsByMonthQuery";
				case "UserTariffFeatureQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserTariffFeatureQuery";
				case "PaymentByMonthQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.PaymentByMonthQuery";
				case "LeadQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.LeadQuery";
				case "RolePermissionQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.RolePermissionQuery";
				case "TicketQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TicketQuery";
				case "UserBuildTaskQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.UserBuildTaskQuery";
				case "TariffFeatureQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffFeatureQuery";
				case "TariffQuery":
					return "SolveLix.CodeCruiser.Service.WebAPI.Contracts.DataObjects.TariffQuery";
				// A type not in the list yields null, and so does a subclass of a listed class,
				// because it carries its own simple name.
				default:
					return null;
			}
		}
	}
}
