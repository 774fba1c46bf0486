/*
 * Declares one empty collection-manager interface per business object of the build service. Each
 * interface closes a generic manager interface over the business object and a second type
 * argument, so everything it offers is inherited. Most use IClassicCollectionManager with int as
 * the second argument. The exceptions are BuilderLease with Guid, the three payment types with
 * long, and SysOperationLock, which uses IObjectCollectionManager with its own key type.
 */
using System;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;
using SolveLix.CodeCruiser.Service.Contracts.DataObjects;

namespace SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel
{
    // The collection manager of each business object of the build service that has no manager
    // methods of its own (ISysSettingCollectionManager and ISysSettingPropertyCollectionManager have).

    public interface IApplyPromoCollectionManager : IClassicCollectionManager<ApplyPromo, int>
    {
    }

    /// <summary>
    /// Each of these is a separate named type, so a caller can depend on the manager of one
    /// business object without spelling out the generic arguments.
    /// </summary>
    public interface IBuildOptionCollectionManager : IClassicCollectionManager<BuildOption, int>
    {
    }

    public interface IBuildTaskCollectionManager : IClassicCollectionManager<BuildTask, int>
    {
    }

    public interface IBuildTaskStageCollectionManager : IClassicCollectionManager<BuildTaskStage, int>
    {
    }

    public interface IBuildTaskStatusCollectionManager : IClassicCollectionManager<BuildTaskStatus, int>
    {
    }

    /// <summary>
    /// Guid is the second type argument here, unlike the int used by every other classic manager in
    /// this file except the payment ones.
    /// </summary>
    public interface IBuilderLeaseCollectionManager : IClassicCollectionManager<BuilderLease, Guid>
    {
    }

    /// <summary>
    /// BuildsByMonthQuery takes int, while the similarly named PaymentByMonthQuery takes long, so
    /// the second argument follows each business object rather than the naming pattern.
    /// </summary>
    public interface IBuildsByMonthQueryCollectionManager : IClassicCollectionManager<BuildsByMonthQuery, int>
    {
    }

    public interface ICurrencyCollectionManager : IClassicCollectionManager<Currency, int>
    {
    }

    public interface IFeatureCollectionManager : IClassicCollectionManager<Feature, int>
    {
    }

    public interface ILeadQueryCollectionManager : IClassicCollectionManager<LeadQuery, int>
    {
    }

    /// <summary>
    /// Payment, PaymentByMonthQuery and PaymentQuery all take long, so code working with these
    /// managers' second type argument cannot assume int as it can for most of the others.
    /// </summary>
    public interface IPaymentCollectionManager : IClassicCollectionManager<Payment, long>
    {
    }

    public interface IPaymentAgentCollectionManager : IClassicCollectionManager<PaymentAgent, int>
    {
    }

    public interface IPaymentByMonthQueryCollectionManager : IClassicCollectionManager<PaymentByMonthQuery, long>
    {
    }

    public interface IPaymentQueryCollectionManager : IClassicCollectionManager<PaymentQuery, long>
    {
    }

    public interface IPaymentStatusCollectionManager : IClassicCollectionManager<PaymentStatus, int>
    {
    }

    public interface IPeriodCollectionManager : IClassicCollectionManager<Period, int>
    {
    }

    /// <summary>
    /// PromoQuery keeps int, like ApplyPromo and TariffPromo, even though it sits among query types
    /// that in the payment group use long.
    /// </summary>
    public interface IPromoQueryCollectionManager : IClassicCollectionManager<PromoQuery, int>
    {
    }

    public interface IRegionCollectionManager : IClassicCollectionManager<Region, int>
    {
    }

    public interface IRolePermissionQueryCollectionManager : IClassicCollectionManager<RolePermissionQuery, int>
    {
    }

    public interface ISupportTeamQueryCollectionManager : IClassicCollectionManager<SupportTeamQuery, int>
    {
    }

    /// <summary>
    /// This is the only interface here built on IObjectCollectionManager instead of
    /// IClassicCollectionManager, and its second type argument is SysOperationLockKey rather than a
    /// number or Guid.
    /// </summary>
    public interface ISysOperationLockCollectionManager : IObjectCollectionManager<SysOperationLock, SysOperationLockKey>
    {
    }

    public interface ISysPermissionCollectionManager : IClassicCollectionManager<SysPermission, int>
    {
    }

    public interface ISysResetPasswordTokenCollectionManager : IClassicCollectionManager<SysResetPasswordToken, int>
    {
    }

    public interface ISysRoleCollectionManager : IClassicCollectionManager<SysRole, int>
    {
    }

    public interface ISysRolePermissionCollectionManager : IClassicCollectionManager<SysRolePermission, int>
    {
    }

    public interface ISysUserCollectionManager : IClassicCollectionManager<SysUser, int>
    {
    }

    public interface ISysUserRoleCollectionManager : IClassicCollectionManager<SysUserRole, int>
    {
    }

    public interface ITariffCollectionManager : IClassicCollectionManager<Tariff, int>
    {
    }

    public interface ITariffFeatureCollectionManager : IClassicCollectionManager<TariffFeature, int>
    {
    }

    public interface ITariffFeatureQueryCollectionManager : IClassicCollectionManager<TariffFeatureQuery, int>
    {
    }

    public interface ITariffOptionQueryCollectionManager : IClassicCollectionManager<TariffOptionQuery, int>
    {
    }

    public interface ITariffPriceCollectionManager : IClassicCollectionManager<TariffPrice, int>
    {
    }

    public interface ITariffPriceQueryCollectionManager : IClassicCollectionManager<TariffPriceQuery, int>
    {
    }

    public interface ITariffPromoCollectionManager : IClassicCollectionManager<TariffPromo, int>
    {
    }

    public interface ITariffQueryCollectionManager : IClassicCollectionManager<TariffQuery, int>
    {
    }

    public interface ITicketCollectionManager : IClassicCollectionManager<Ticket, int>
    {
    }

    public interface ITicketCommentCollectionManager : IClassicCollectionManager<TicketComment, int>
    {
    }

    public interface ITicketCommentQueryCollectionManager : IClassicCollectionManager<TicketCommentQuery, int>
    {
    }

    public interface ITicketQueryCollectionManager : IClassicCollectionManager<TicketQuery, int>
    {
    }

    public interface ITicketStatusCollectionManager : IClassicCollectionManager<TicketStatus, int>
    {
    }

    public interface IUnitCollectionManager : IClassicCollectionManager<Unit, int>
    {
    }

    public interface IUserBuildTaskQueryCollectionManager : IClassicCollectionManager<UserBuildTaskQuery, int>
    {
    }

    /// <summary>
    /// Query-named types such as this one get the same classic manager shape as plain entities, and
    /// nothing in these declarations tells them apart.
    /// </summary>
    public interface IUserQueryCollectionManager : IClassicCollectionManager<UserQuery, int>
    {
    }

    public interface IUserRoleQueryCollectionManager : IClassicCollectionManager<UserRoleQuery, int>
    {
    }

    public interface IUserTariffCollectionManager : IClassicCollectionManager<UserTariff, int>
    {
    }

    public interface IUserTariffFeatureQueryCollectionManager : IClassicCollectionManager<UserTariffFeatureQuery, int>
    {
    }

    /// <summary>
    /// Like the rest, this adds no members, so a class implementing it needs only what the generic
    /// base interface requires.
    /// </summary>
    public interface IUserTariffQueryCollectionManager : IClassicCollectionManager<UserTariffQuery, int>
    {
    }
}
