/*
 * Provides a concrete, sealed collection manager for each business object interface, and none adds
 * anything of its own. Every constructor takes the controller client factory and the message box
 * service and hands both, followed by the literal false, to its base. Thirteen classes derive
 * straight from the generic ClassicWebApiCollectionManager, with the business object type and an
 * int or long type argument. The four Sys classes derive from CodeBehind bases instead, so any
 * extra behaviour they have lives there. No class declares fields, so all state sits in the bases.
 */
namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
	using BusinessFramework.Client.Common.DomainModel;
	using BusinessFramework.Client.Contracts.Connection;
	using BusinessFramework.Client.Contracts.Services.Dialogs;
	using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;
	using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

	// The collection managers that DependencyInjectionConfig registers and whose files are not in the
	// tree; none caches, so every read goes to the server.

	public sealed class CurrencyCollectionManager : ClassicWebApiCollectionManager<Currency, int>, ICurrencyCollectionManager
	{
		/// <summary>
		/// The base receives exactly what the caller passes in, plus false; since each class writes
		/// its own literal, changing it here alters this manager alone.
		/// </summary>
		public CurrencyCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class FeatureCollectionManager : ClassicWebApiCollectionManager<Feature, int>, IFeatureCollectionManager
	{
		public FeatureCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	/// <summary>
	/// Query types such as LeadQuery get a manager of the same shape as plain entities, and nothing
	/// in this class restricts them to reading.
	/// </summary>
	public sealed class LeadQueryCollectionManager : ClassicWebApiCollectionManager<LeadQuery, int>, ILeadQueryCollectionManager
	{
		public LeadQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	/// <summary>
	/// Unlike most managers here, the second type argument is long rather than int;
	/// PaymentByMonthQuery and PaymentQuery are the only others that use long.
	/// </summary>
	public sealed class PaymentCollectionManager : ClassicWebApiCollectionManager<Payment, long>, IPaymentCollectionManager
	{
		public PaymentCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class PaymentAgentCollectionManager : ClassicWebApiCollectionManager<PaymentAgent, int>, IPaymentAgentCollectionManager
	{
		public PaymentAgentCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	/// <summary>
	/// Takes long like Payment, so swapping it for int would change the generic base this class is
	/// built on.
	/// </summary>
	public sealed class PaymentByMonthQueryCollectionManager : ClassicWebApiCollectionManager<PaymentByMonthQuery, long>, IPaymentByMonthQueryCollectionManager
	{
		public PaymentByMonthQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class PaymentQueryCollectionManager : ClassicWebApiCollectionManager<PaymentQuery, long>, IPaymentQueryCollectionManager
	{
		public PaymentQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class PaymentStatusCollectionManager : ClassicWebApiCollectionManager<PaymentStatus, int>, IPaymentStatusCollectionManager
	{
		public PaymentStatusCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class PeriodCollectionManager : ClassicWebApiCollectionManager<Period, int>, IPeriodCollectionManager
	{
		public PeriodCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	/// <summary>
	/// PromoQuery keeps int, so not every query type follows the payment queries in using long.
	/// </summary>
	public sealed class PromoQueryCollectionManager : ClassicWebApiCollectionManager<PromoQuery, int>, IPromoQueryCollectionManager
	{
		public PromoQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class RegionCollectionManager : ClassicWebApiCollectionManager<Region, int>, IRegionCollectionManager
	{
		public RegionCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class RolePermissionQueryCollectionManager : ClassicWebApiCollectionManager<RolePermissionQuery, int>, IRolePermissionQueryCollectionManager
	{
		public RolePermissionQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class SupportTeamQueryCollectionManager : ClassicWebApiCollectionManager<SupportTeamQuery, int>, ISupportTeamQueryCollectionManager
	{
		public SupportTeamQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	/// <summary>
	/// Derives from a CodeBehind base instead of the generic manager, so any behaviour beyond the
	/// constructor belongs in that base, not here.
	/// </summary>
	public sealed class SysPermissionCollectionManager : CodeBehind.CodeBehindSysPermissionCollectionManager, ISysPermissionCollectionManager
	{
		/// <summary>
		/// Compiles only while the CodeBehind base keeps a constructor taking the factory, the
		/// message box service and a bool, in that order.
		/// </summary>
		public SysPermissionCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class SysResetPasswordTokenCollectionManager : CodeBehind.CodeBehindSysResetPasswordTokenCollectionManager, ISysResetPasswordTokenCollectionManager
	{
		public SysResetPasswordTokenCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class SysRoleCollectionManager : CodeBehind.CodeBehindSysRoleCollectionManager, ISysRoleCollectionManager
	{
		public SysRoleCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}

	public sealed class SysRolePermissionCollectionManager : CodeBehind.CodeBehindSysRolePermissionCollectionManager, ISysRolePermissionCollectionManager
	{
		/// <summary>
		/// Same forwarding as every other constructor in this file; a manager added here should
		/// follow this pattern and implement its own interface.
		/// </summary>
		public SysRolePermissionCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}
}
