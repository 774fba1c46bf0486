/*
 * Declares abstract bases that bind each listed business object type to
 * ClassicWebApiCollectionManager with an int key. None of them adds members: each protected
 * constructor hands its controller client factory, message box service and cache flag straight to
 * the base, so all reading, writing and caching behaviour lives there. Because the bases are
 * abstract, the assembly scan in AddCodeCruiserServiceClientServerServicesDependencies, which
 * keeps only non-abstract classes, never registers them. The factory and message box service they
 * receive come from the registrations in DependencyInjectionConfig.Configure.
 */
namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind
{
    using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;

    using global::BusinessFramework.Client.Common.DomainModel;
    using global::BusinessFramework.Client.Contracts.Connection;
    using global::BusinessFramework.Client.Contracts.Services.Dialogs;

    // Generated-style bases of the collection managers whose code-behind files are not in the tree;
    // each reads and writes its business object through the Web API controller of the same name.

    public abstract class CodeBehindBuildTaskStageCollectionManager : ClassicWebApiCollectionManager<BuildTaskStage, int>
    {
        /// <summary>
        /// cacheEnabled defaults to false, so a subclass that calls this constructor without the
        /// flag gets a manager with caching off. Only an explicit true turns caching on.
        /// </summary>
        protected CodeBehindBuildTaskStageCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    /// <summary>
    /// The int key of a stage row is the value BuildTaskStageType gives it, so QueuedForProcessing
    /// = 1 means the queued stage is key 1.
    /// </summary>
    public abstract class CodeBehindBuildTaskStatusCollectionManager : ClassicWebApiCollectionManager<BuildTaskStatus, int>
    {
        /// <summary>
        /// Status keys follow BuildTaskStatusType, which counts up from ReadyForProcessing = 1:
        /// Ready is 3, Crashed is 4 and Canceled is 5. Casting the enum gives the key.
        /// </summary>
        protected CodeBehindBuildTaskStatusCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTariffCollectionManager : ClassicWebApiCollectionManager<Tariff, int>
    {
        /// <summary>
        /// messageBoxService is the singleton chosen by DependencyInjectionConfig.Configure. In a
        /// console run it is DummyMessageBoxService, where message boxes are dropped; otherwise it
        /// is MessageBoxService.
        /// </summary>
        protected CodeBehindTariffCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTariffFeatureCollectionManager : ClassicWebApiCollectionManager<TariffFeature, int>
    {
        /// <summary>
        /// clientFactory is the scope's ControllerClientFactory, registered scoped beside ISession,
        /// so a manager resolved in one scope works with that scope's factory.
        /// </summary>
        protected CodeBehindTariffFeatureCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTariffFeatureQueryCollectionManager : ClassicWebApiCollectionManager<TariffFeatureQuery, int>
    {
        /// <summary>
        /// The three arguments reach the base unchanged and in the same order. A subclass that
        /// needs more dependencies takes them in its own constructor and still passes these three
        /// on.
        /// </summary>
        protected CodeBehindTariffFeatureQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTariffOptionQueryCollectionManager : ClassicWebApiCollectionManager<TariffOptionQuery, int>
    {
        /// <summary>
        /// A concrete subclass in the scanned namespace is registered once per scope, and every
        /// matching interface forwards to that one instance. Whatever state the base keeps is
        /// therefore shared by all its users in the scope.
        /// </summary>
        protected CodeBehindTariffOptionQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTariffPriceCollectionManager : ClassicWebApiCollectionManager<TariffPrice, int>
    {
        /// <summary>
        /// Every base in this file uses the Classic manager with an int key. An object keyed by a
        /// composite value, as SysOperationLock is by name and context, has no base here.
        /// </summary>
        protected CodeBehindTariffPriceCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTariffPriceQueryCollectionManager : ClassicWebApiCollectionManager<TariffPriceQuery, int>
    {
        protected CodeBehindTariffPriceQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTariffPromoCollectionManager : ClassicWebApiCollectionManager<TariffPromo, int>
    {
        protected CodeBehindTariffPromoCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTariffQueryCollectionManager : ClassicWebApiCollectionManager<TariffQuery, int>
    {
        protected CodeBehindTariffQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTicketCollectionManager : ClassicWebApiCollectionManager<Ticket, int>
    {
        /// <summary>
        /// Because this base is abstract, the container cannot resolve it. Only a non-abstract
        /// subclass in the scanned namespace gets registered.
        /// </summary>
        protected CodeBehindTicketCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTicketCommentCollectionManager : ClassicWebApiCollectionManager<TicketComment, int>
    {
        protected CodeBehindTicketCommentCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTicketCommentQueryCollectionManager : ClassicWebApiCollectionManager<TicketCommentQuery, int>
    {
        protected CodeBehindTicketCommentQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTicketQueryCollectionManager : ClassicWebApiCollectionManager<TicketQuery, int>
    {
        /// <summary>
        /// A cacheEnabled of true passed by a subclass applies to that object type only. Each
        /// manager gets its own flag, and the bases here never force a value.
        /// </summary>
        protected CodeBehindTicketQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindTicketStatusCollectionManager : ClassicWebApiCollectionManager<TicketStatus, int>
    {
        protected CodeBehindTicketStatusCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindUnitCollectionManager : ClassicWebApiCollectionManager<Unit, int>
    {
        protected CodeBehindUnitCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindUserBuildTaskQueryCollectionManager : ClassicWebApiCollectionManager<UserBuildTaskQuery, int>
    {
        /// <summary>
        /// A concrete subclass resolved from DI gets the one IMessageBoxService singleton, so all
        /// managers in every scope share it.
        /// </summary>
        protected CodeBehindUserBuildTaskQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindUserQueryCollectionManager : ClassicWebApiCollectionManager<UserQuery, int>
    {
        protected CodeBehindUserQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindUserRoleQueryCollectionManager : ClassicWebApiCollectionManager<UserRoleQuery, int>
    {
        protected CodeBehindUserRoleQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindUserTariffCollectionManager : ClassicWebApiCollectionManager<UserTariff, int>
    {
        protected CodeBehindUserTariffCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }

    public abstract class CodeBehindUserTariffFeatureQueryCollectionManager : ClassicWebApiCollectionManager<UserTariffFeatureQuery, int>
    {
        /// <summary>
        /// As with every base here, the constructor only forwards its arguments. Without the
        /// cacheEnabled default, each subclass would have to pass the flag explicitly.
        /// </summary>
        protected CodeBehindUserTariffFeatureQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }
    }
}
