/*
 * Registers the client's services with a dependency-injection registrator so that a session can
 * work with the server. Configure is the entry point: it checks two of its callbacks and registers
 * the message-box and culture services. It then registers the session, built from the root URI,
 * client id and client secret callbacks, and the HTTP, controller and OData client factories.
 * Last, it calls the helpers for the server context, the domain collection managers and the action
 * services. The HTTP factory's culture comes from GetCultureName, which resolves the culture
 * service registered earlier in Configure, so the two registrations depend on each other.
 */
using System;
using BusinessFramework.Client.Connection;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Client.Common.Services;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel;
using SolveLix.CodeCruiser.Service.Client.ServerServices.Contexts.Server;
using SolveLix.CodeCruiser.Service.Client.ServerServices.ActionServices.Server;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.Contexts;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.ActionServices;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;
using SolveLix.CodeCruiser.Service.Contracts.DataObjects;
using SolveLix.DI.Contracts;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices
{
   public static partial class DependencyInjectionConfig
   {
      /// <summary>
      /// Registers one collection manager per domain object or query type. Each call names three
      /// types: the generic IObjectCollectionManager closed over the object type and its key type,
      /// an interface specific to that type, and the class that implements it. The key type must
      /// match the object's identifier, which is why it is not always Int32.
      /// </summary>
      private static void ConfigureDomainCollectionManagers(IClientContainerRegistrator registrator)
      {
         registrator.PerSession<IObjectCollectionManager<TariffPrice, Int32>, ITariffPriceCollectionManager, TariffPriceCollectionManager>();
         // BuilderLease is the one type here keyed by a Guid rather than an integer.
         registrator.PerSession<IObjectCollectionManager<BuilderLease, Guid>, IBuilderLeaseCollectionManager, BuilderLeaseCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<Currency, Int32>, ICurrencyCollectionManager, CurrencyCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<BuildTask, Int32>, IBuildTaskCollectionManager, BuildTaskCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<Period, Int32>, IPeriodCollectionManager, PeriodCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<SysResetPasswordToken, Int32>, ISysResetPasswordTokenCollectionManager, SysResetPasswordTokenCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<SysRole, Int32>, ISysRoleCollectionManager, SysRoleCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<UserTariff, Int32>, IUserTariffCollectionManager, UserTariffCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<SysUser, Int32>, ISysUserCollectionManager, SysUserCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<TicketComment, Int32>, ITicketCommentCollectionManager, TicketCommentCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<SysRolePermission, Int32>, ISysRolePermissionCollectionManager, SysRolePermissionCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<Feature, Int32>, IFeatureCollectionManager, FeatureCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<PaymentAgent, Int32>, IPaymentAgentCollectionManager, PaymentAgentCollectionManager>();
         // SysOperationLock uses its own composite key type, SysOperationLockKey, instead of a
         // primitive.
         registrator.PerSession<IObjectCollectionManager<SysOperationLock, SysOperationLockKey>, ISysOperationLockCollectionManager, SysOperationLockCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<TariffFeature, Int32>, ITariffFeatureCollectionManager, TariffFeatureCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<SysUserRole, Int32>, ISysUserRoleCollectionManager, SysUserRoleCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<SysPermission, Int32>, ISysPermissionCollectionManager, SysPermissionCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<TicketStatus, Int32>, ITicketStatusCollectionManager, TicketStatusCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<SysSetting, Int32>, ISysSettingCollectionManager, SysSettingCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<TariffPromo, Int32>, ITariffPromoCollectionManager, TariffPromoCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<Tariff, Int32>, ITariffCollectionManager, TariffCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<BuildOption, Int32>, IBuildOptionCollectionManager, BuildOptionCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<PaymentStatus, Int32>, IPaymentStatusCollectionManager, PaymentStatusCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<BuildTaskStage, Int32>, IBuildTaskStageCollectionManager, BuildTaskStageCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<SysSettingProperty, Int32>, ISysSettingPropertyCollectionManager, SysSettingPropertyCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<Ticket, Int32>, ITicketCollectionManager, TicketCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<BuildTaskStatus, Int32>, IBuildTaskStatusCollectionManager, BuildTaskStatusCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<Region, Int32>, IRegionCollectionManager, RegionCollectionManager>();
         // Payment is keyed by Int64, and so are PaymentQuery and PaymentByMonthQuery further
         // down, so keep these aligned if the payment identifier changes.
         registrator.PerSession<IObjectCollectionManager<Payment, Int64>, IPaymentCollectionManager, PaymentCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<Unit, Int32>, IUnitCollectionManager, UnitCollectionManager>();
         // Query types from here to the end are registered through the same generic manager
         // interface as the entities above, with their own key types.
         registrator.PerSession<IObjectCollectionManager<TicketCommentQuery, Int32>, ITicketCommentQueryCollectionManager, TicketCommentQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<ApplyPromo, Int32>, IApplyPromoCollectionManager, ApplyPromoCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<SupportTeamQuery, Int32>, ISupportTeamQueryCollectionManager, SupportTeamQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<UserQuery, Int32>, IUserQueryCollectionManager, UserQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<TariffOptionQuery, Int32>, ITariffOptionQueryCollectionManager, TariffOptionQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<UserTariffQuery, Int32>, IUserTariffQueryCollectionManager, UserTariffQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<PaymentQuery, Int64>, IPaymentQueryCollectionManager, PaymentQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<UserRoleQuery, Int32>, IUserRoleQueryCollectionManager, UserRoleQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<TariffPriceQuery, Int32>, ITariffPriceQueryCollectionManager, TariffPriceQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<PromoQuery, Int32>, IPromoQueryCollectionManager, PromoQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<BuildsByMonthQuery, Int32>, IBuildsByMonthQueryCollectionManager, BuildsByMonthQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<UserTariffFeatureQuery, Int32>, IUserTariffFeatureQueryCollectionManager, UserTariffFeatureQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<PaymentByMonthQuery, Int64>, IPaymentByMonthQueryCollectionManager, PaymentByMonthQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<LeadQuery, Int32>, ILeadQueryCollectionManager, LeadQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<RolePermissionQuery, Int32>, IRolePermissionQueryCollectionManager, RolePermissionQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<TicketQuery, Int32>, ITicketQueryCollectionManager, TicketQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<UserBuildTaskQuery, Int32>, IUserBuildTaskQueryCollectionManager, UserBuildTaskQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<TariffFeatureQuery, Int32>, ITariffFeatureQueryCollectionManager, TariffFeatureQueryCollectionManager>();
         registrator.PerSession<IObjectCollectionManager<TariffQuery, Int32>, ITariffQueryCollectionManager, TariffQueryCollectionManager>();
      }

      /// <summary>
      /// Takes four callbacks that compute a value from an IScope: the server root URI, the client
      /// id, the client secret and the request timeout as an int. They are wrapped in lambdas
      /// rather than called here, so their values are worked out from a scope when the parameters
      /// are used, not at configuration time.
      /// </summary>
      public static void Configure(IClientContainerRegistrator registrator, Func<IScope, string> getRootUriFunc, Func<IScope, string> getClientIdFunc, Func<IScope, string> getClientSecretFunc, Func<IScope, int> getRequestTimeoutFunc)
      {
         // Only the root URI and timeout callbacks are checked here, so passing null for either
         // fails at once with ArgumentNullException naming that parameter.
         if (getRootUriFunc == null)
         {
            throw new ArgumentNullException("getRootUriFunc");
         }
         if (getRequestTimeoutFunc == null)
         {
            throw new ArgumentNullException("getRequestTimeoutFunc");
         }

         // Registered with Singleton, unlike most of the client services below, which use
         // PerSession.
         registrator.Singleton<IMessageBoxService, MessageBoxService>();
         // GetCultureName resolves this service, so removing this registration breaks the culture
         // parameter of the HTTP client factory.
         registrator.Singleton<ICultureService, CultureService>();

         // Each Parameter pairs a constructor argument name with a function of the scope. The
         // names must match Session's constructor parameters: rootUri, clientId and clientSecret.
         registrator.PerSession<ISession, Session>(
            new Parameter("rootUri", scope => getRootUriFunc(scope)),
            new Parameter("clientId", scope => getClientIdFunc(scope)),
            new Parameter("clientSecret", scope => getClientSecretFunc(scope))
            );

         // The culture argument is supplied by the GetCultureName method group, and the timeout by
         // the caller's callback.
         registrator.PerSession<IHttpClientFactory, HttpClientFactory>(
            new Parameter("culture", GetCultureName),
            new Parameter("timeout", scope => getRequestTimeoutFunc(scope))
            );

         registrator.PerSession<IControllerClientFactory, ControllerClientFactory>();

         // The OData client factory uses Singleton registration, while the HTTP and controller
         // client factories above use PerSession.
         registrator.Singleton<IODataClientFactory, DomainODataClientFactory>();

         // The server context is registered before the collection managers and action services,
         // which are registered by the calls that follow.
         ConfigureServerContexts(registrator);

         // The collection managers service is registered just before the individual managers that
         // ConfigureDomainCollectionManagers adds.
         registrator.PerSession<ICollectionManagersService, CollectionManagersService>();
         ConfigureDomainCollectionManagers(registrator);

         // Action services are registered last, after the contexts and collection managers.
         ConfigureServerServices(registrator);
      }

      /// <summary>
      /// Resolves ICultureService from the given scope and returns the Name of its CurrentCulture.
      /// The return type is object, and the result is used as the HTTP client factory's culture
      /// argument.
      /// </summary>
      private static object GetCultureName(IScope resolver)
      {
         return resolver.Resolve<ICultureService>().CurrentCulture.Name;
      }

      /// <summary>
      /// Public, unlike the other helpers, so it can be called outside Configure. It registers only
      /// the server context.
      /// </summary>
      public static void ConfigureServerContexts(IClientContainerRegistrator registrator)
      {
         registrator.PerSession<IServerContext, ServerContext>();
      }

      /// <summary>
      /// Registers the build task and tariff action services, the two action services this
      /// configuration provides.
      /// </summary>
      private static void ConfigureServerServices(IClientContainerRegistrator registrator)
      {
         registrator.PerSession<IBuildTaskActionService, BuildTaskActionService>();
         registrator.PerSession<ITariffActionService, TariffActionService>();
      }
   }
}
