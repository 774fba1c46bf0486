/*
 * Holds one application module's whole definition: settings, its item collections and lookups over
 * them. Scalar settings sit in private fields behind public properties. Several getters fill in a
 * default when the field is null or empty, so callers rarely get null from them. Each item kind
 * has a plain List backing field, a lazy "Coll" accessor that creates it, and a cached AdvList
 * view over it. The collections are reached by type through GetTreeItems and GetTreeItemList, and
 * by data-type Guid through GetDataType and GetDataTypes. CopyFrom adopts another module's
 * collections and clears the cached views so they are rebuilt.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Agents;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Controls;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Data.Workflows;
using System;
using System.Collections.Generic;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Domain;
using System.Threading;

namespace SolveLix.CodeCruiser.Data;

/// <summary>
/// [NonSerialized] marks the caches (AdvList views and managers) that are rebuilt on demand, so
/// [Serializable] serialization skips them. For System.Text.Json, JsonIgnore with Condition Never
/// makes a property be written even when it holds its default or null. Plain JsonIgnore keeps the
/// AdvList views and computed values out of JSON.
/// </summary>
[Serializable]
public sealed class Module : BaseTreeItemModel, Contracts.Solution.IModule, INamedObject, IDataTypeHolder, Contracts.Solution.IDataObjectContainer,
    Contracts.Solution.IExternalSourceDataObjectContainer,
    Contracts.Formatting.IValueFormattingManager
{
    /// <summary>
    /// These constants seed the admin fields and are also the fallback the AdminLogin and
    /// AdminPassword getters restore when a field has been set to null.
    /// </summary>
    public const string DefaultAdminLogin = "admin";
    public const string DefaultAdminPassword = "cc";

    /// <summary>
    /// A fresh Guid in "D" format is made for every new instance; a value assigned through
    /// UserSecretsId replaces it.
    /// </summary>
    private string _userSecretsId = Guid.NewGuid().ToString("D");
    private bool _useEmailVerification = false;
    private int _ingressPort = 3000;
    private int _apiPort = 9000;
    private bool _allowRegistration = false;
    private INotifier _systemEmailNotifier;
    private string _adminLogin = DefaultAdminLogin;
    private string _adminPassword = DefaultAdminPassword;
    private bool _allowPasswordRestore = false;
    /// <summary>
    /// Each construction generates a new salt; a value assigned through PasswordSalt replaces the
    /// generated one.
    /// </summary>
    private string _passwordSalt = PasswordSaltGenerator.Generate();
    private string _applicationName;
    private string _author;
    /// <summary>
    /// Taken in UTC at construction; the CreatedDate setter also converts incoming values to UTC,
    /// so the field stays in UTC.
    /// </summary>
    private DateTime _createdDate = DateTime.UtcNow;
    private string _description = string.Empty;
    /// <summary>
    /// This initializer is the value a new module starts with. The ModuleColor getter substitutes a
    /// different triple only after the field has been set to null.
    /// </summary>
    private byte[] _moduleColor = { 126, 76, 113 };
    private ResFileLink _splashBackgroundRes;
    private ResFileLink _applicationIconRes;
    private IFileStorage _reportingFileStorage;
    /// <summary>
    /// A new Guid per instance; the ReportingModuleGuid getter also replaces Guid.Empty with a new
    /// one.
    /// </summary>
    private Guid _reportingModuleGuid = Guid.NewGuid();
    private string _reportsOriginServerPath;
    private int _webClientAngularPort = 10000;
    private bool _exportMcpRegistriesFromDomain = true;
    private bool _mcpExposeSystemObjects;
    private bool _mcpAppsettingsEnabled;
    private bool _mcpAppsettingsAllowActions;
    private bool _mcpAppsettingsAllowDelete;
    /// <summary>
    /// Matches the fallback the McpAppsettingsMaxPageSize setter applies to zero or negative input.
    /// </summary>
    private int _mcpAppsettingsMaxPageSize = 100;
    private bool _mcpAppsettingsEnableWriteTools = true;
    private bool _mcpAppsettingsEnableQueryTools = true;
    private bool _mcpAppsettingsEnableSchemaTools = true;

    /// <summary>
    /// Written to JSON even when it still holds its initializer value.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string ApplicationCompany { get; set; } = "SolveLix";

    /// <summary>
    /// These reference fields start as null. The version fields get defaults from their getters,
    /// while DefaultConnection and DefaultFileStorage stay null until assigned.
    /// </summary>
    private IDatabaseConnection _defaultConnection;
    private Version _domainVersion;
    private Version _originVersion;
    private Version _systemVersion;
    private CommonResources _commonResources;
    private MainToolbar _mainToolbar;
    private GlobalPermissions _globalPermissions;
    private DomainEntityGroups _domainEntityGroups;
    private DomainFieldGroups _domainFieldGroups;
    private IFileStorage _defaultFileStorage;

    /// <summary>
    /// Writes the field directly without going through a property. Passing null leaves the field
    /// empty, and the next GlobalPermissions read then creates a default through CreateDefault.
    /// </summary>
    public static void SetGlobalPermissions(Module module, GlobalPermissions globalPermissions)
    {
        module._globalPermissions = globalPermissions;
    }
        
    /// <summary>
    /// Same direct write for CommonResources; a null value makes the next getter read create a new
    /// CommonResources.
    /// </summary>
    public static void SetCommonResources(Module model, CommonResources value)
    {
        model._commonResources = value;
    }

    /// <summary>
    /// Same pattern for the toolbar; after null is passed, the next MainToolbar read calls
    /// MainToolbar.CreateDefault.
    /// </summary>
    public static void SetMainToolbar(Module model, MainToolbar value)
    {
        model._mainToolbar = value;
    }

    /// <summary>
    /// Hands the whole module to the screen item name normalizer, which works over the module's
    /// screens.
    /// </summary>
    public void EnsureScreenItemNames()
    {
        Screens.ScreenItemNameNormalizer.EnsureScreenItemNames(this);
    }

    /// <summary>
    /// Backing lists for each item kind. They can be null after construction or load; every read
    /// goes through the matching "Coll" accessor, which creates an empty list on demand. CopyFrom
    /// replaces these references wholesale.
    /// </summary>
    private List<DataObjects.DataObject> _dataObjects;
    private List<DataQuery> _dataSources;
    private List<ExternalSourceDataObject> _externalSourceDataObjects;

    private List<ScreenGroup> _screenGroups;
    private List<Wizard> _wizards;
    private List<WorkflowDefinition> _workflows;
    private List<AgentDefinition> _agents;

    private List<ClientActionImplementationService> _clientActionServices;
    private List<ServerActionImplementationService> _serverActionServices;
    private List<ClientGlobalContext> _clientContexts;
    private List<ServerGlobalContext> _serverContexts;
    private List<IDatabaseConnection> _connections;
    private List<IAzureConnection> _azureConnections;
    private List<IFileStorage> _fileStorages;
    private List<EnumType> _enumTypes;
    private List<CustomType> _customTypes;
    private List<INotifier> _notifiers;
    private List<ValueFormatting> _formats;
    private List<Control> _controls;

    /// <summary>
    /// Cached AdvList views built over the backing lists. They are excluded from serialization and
    /// cleared by CopyFrom, so each is rebuilt on first access.
    /// </summary>
    [NonSerialized]
    private AdvList<DataObjects.DataObject> _dataObjectsAdvList;
    [NonSerialized]
    private AdvList<DataQuery> _dataSourcesAdvList;
    [NonSerialized]
    private AdvList<ExternalSourceDataObject> _externalSourceDataObjectsAdvList;
    [NonSerialized]
    private AdvList<ScreenGroup> _screenGroupsAdvList;
    [NonSerialized]
    private AdvList<Wizard> _wizardsAdvList;
    [NonSerialized]
    private AdvList<WorkflowDefinition> _workflowsAdvList;
    [NonSerialized]
    private AdvList<AgentDefinition> _agentsAdvList;
    [NonSerialized]
    private AdvList<ClientActionImplementationService> _clientActionServicesAdvList;
    [NonSerialized]
    private AdvList<ServerActionImplementationService> _serverActionServicesAdvList;
    [NonSerialized]
    private AdvList<ClientGlobalContext> _clientContextsAdvList;
    [NonSerialized]
    private AdvList<ServerGlobalContext> _serverContextsAdvList;
    [NonSerialized]
    private AdvList<IDatabaseConnection> _databaseConnectionsAdvList;
    [NonSerialized]
    private AdvList<IAzureConnection> _azureConnectionsAdvList;
    [NonSerialized]
    private AdvList<IFileStorage> _fileStoragesAdvList;
    [NonSerialized]
    private AdvList<EnumType> _enumTypesAdvList;
    [NonSerialized]
    private AdvList<CustomType> _customTypesAdvList;
    [NonSerialized]
    private AdvList<INotifier> _notifiersAdvList;
    [NonSerialized]
    private AdvList<ValueFormatting> _formatsAdvList;
    [NonSerialized]
    private AdvList<Control> _controlsAdvList;

    /// <summary>
    /// Each accessor creates an empty list on first use and stores it, so code past this point
    /// never sees a null collection. ScreenGroupsColl is internal so other types in the assembly
    /// can reach the raw list.
    /// </summary>
    private List<DataObjects.DataObject> DataObjectsColl => _dataObjects ?? (_dataObjects = []);
    private List<DataQuery> DataQueriesColl => _dataSources ?? (_dataSources = []);
    private List<ExternalSourceDataObject> ExternalSourceDataObjectsColl => _externalSourceDataObjects ?? (_externalSourceDataObjects = []);
    internal List<ScreenGroup> ScreenGroupsColl => _screenGroups ?? (_screenGroups = []);
    private List<Wizard> WizardsColl => _wizards ?? (_wizards = []);
    private List<WorkflowDefinition> WorkflowsColl => _workflows ?? (_workflows = []);
    private List<AgentDefinition> AgentsColl => _agents ?? (_agents = []);

    private List<ClientActionImplementationService> ClientActionServiceColl => _clientActionServices ?? (_clientActionServices = []);
    private List<ServerActionImplementationService> ServerActionServiceColl => _serverActionServices ?? (_serverActionServices = []);
    private List<ClientGlobalContext> ClientContextColl => _clientContexts ?? (_clientContexts = []);
    private List<ServerGlobalContext> ServerContextColl => _serverContexts ?? (_serverContexts = []);
    private List<IDatabaseConnection> DatabaseConnectionsColl => _connections ?? (_connections = []);
    private List<IAzureConnection> AzureConnectionsColl => _azureConnections ?? (_azureConnections = []);
    private List<IFileStorage> FileStoragesColl => _fileStorages ?? (_fileStorages = []);
    private List<INotifier> NotifiersColl => _notifiers ?? (_notifiers = []);
    private List<ValueFormatting> FormatsColl => _formats ?? (_formats = []);
    private List<Control> ControlsColl => _controls ?? (_controls = []);
    private List<EnumType> EnumTypesColl => _enumTypes ?? (_enumTypes = []);
    private List<CustomType> CustomTypesColl => _customTypes ?? (_customTypes = []);

    /// <summary>
    /// These three helpers project each item's KeyDataType. GetDataTypes uses them for the
    /// DataObjectKey, DataQueryKey and ExternalSourceDataObjectKey flags.
    /// </summary>
    private IEnumerable<IDataType> GetDataObjectKeyDataTypes()
        => DataObjects.Select(o => o.KeyDataType);

    private IEnumerable<IDataType> GetDataQueryKeyDataTypes()
        => DataQueries.Select(o => o.KeyDataType);

    private IEnumerable<IDataType> GetExternalSourceDataObjectKeyDataTypes()
        => ExternalSourceDataObjects.Select(o => o.KeyDataType);

    /// <summary>
    /// Public collection views. Each is built from its backing list on first read and returned from
    /// the cache after that, until CopyFrom clears the cache. They are excluded from JSON.
    /// </summary>
    [JsonIgnore]
    public AdvList<EnumType> Enums => _enumTypesAdvList ?? (_enumTypesAdvList = new (EnumTypesColl));
    [JsonIgnore]
    public AdvList<CustomType> CustomTypes => _customTypesAdvList ?? (_customTypesAdvList = new (CustomTypesColl));
    [JsonIgnore]
    public AdvList<IDatabaseConnection> DatabaseConnections => _databaseConnectionsAdvList ?? (_databaseConnectionsAdvList = new (DatabaseConnectionsColl));
    [JsonIgnore]
    public AdvList<IAzureConnection> AzureConnections => _azureConnectionsAdvList ?? (_azureConnectionsAdvList = new (AzureConnectionsColl));
    [JsonIgnore]
    public AdvList<IFileStorage> FileStorages => _fileStoragesAdvList ?? (_fileStoragesAdvList = new (FileStoragesColl));
    [JsonIgnore]
    public AdvList<INotifier> Notifiers => _notifiersAdvList ?? (_notifiersAdvList = new (NotifiersColl));
    [JsonIgnore]
    public AdvList<ValueFormatting> Formats => _formatsAdvList ?? (_formatsAdvList = new (FormatsColl));
    [JsonIgnore]
    public AdvList<Control> Controls => _controlsAdvList ?? (_controlsAdvList = new (ControlsColl));

    [JsonIgnore]
    public AdvList<DataObjects.DataObject> DataObjects => _dataObjectsAdvList ?? (_dataObjectsAdvList = new (DataObjectsColl));
    [JsonIgnore]
    public AdvList<ExternalSourceDataObject> ExternalSourceDataObjects => _externalSourceDataObjectsAdvList ?? (_externalSourceDataObjectsAdvList = new (ExternalSourceDataObjectsColl));
    [JsonIgnore]
    public AdvList<DataQuery> DataQueries => _dataSourcesAdvList ?? (_dataSourcesAdvList = new (DataQueriesColl));
    [JsonIgnore]
    public AdvList<ScreenGroup> ScreenGroups => _screenGroupsAdvList ?? (_screenGroupsAdvList = new (ScreenGroupsColl));
    [JsonIgnore]
    public AdvList<Wizard> Wizards => _wizardsAdvList ?? (_wizardsAdvList = new (WizardsColl));
    [JsonIgnore]
    public AdvList<WorkflowDefinition> Workflows => _workflowsAdvList ?? (_workflowsAdvList = new (WorkflowsColl));
    [JsonIgnore]
    public AdvList<AgentDefinition> Agents => _agentsAdvList ?? (_agentsAdvList = new (AgentsColl));

    [JsonIgnore]
    public AdvList<ClientActionImplementationService> ClientActionServices => _clientActionServicesAdvList ?? (_clientActionServicesAdvList = new (ClientActionServiceColl));
    [JsonIgnore]
    public AdvList<ServerActionImplementationService> ServerActionServices => _serverActionServicesAdvList ?? (_serverActionServicesAdvList = new (ServerActionServiceColl));
    [JsonIgnore]
    public AdvList<ClientGlobalContext> ClientContexts => _clientContextsAdvList ?? (_clientContextsAdvList = new (ClientContextColl));
    [JsonIgnore]
    public AdvList<ServerGlobalContext> ServerContexts => _serverContextsAdvList ?? (_serverContextsAdvList = new (ServerContextColl));

    /// <summary>
    /// The toolbar and permission, entity-group and field-group objects are created through their
    /// CreateDefault factories on first read when none was set.
    /// </summary>
    [JsonIgnore]
    public MainToolbar MainToolbar => _mainToolbar ?? (_mainToolbar = Actions.MainToolbar.CreateDefault());
    [JsonIgnore]
    public GlobalPermissions GlobalPermissions => _globalPermissions ?? (_globalPermissions = GlobalPermissions.CreateDefault());

    [JsonIgnore]
    public DomainEntityGroups DomainEntityGroups =>
        _domainEntityGroups ?? (_domainEntityGroups = DomainEntityGroups.CreateDefault());

    [JsonIgnore]
    public DomainFieldGroups DomainFieldGroups =>
        _domainFieldGroups ?? (_domainFieldGroups = DomainFieldGroups.CreateDefault());

    /// <summary>
    /// The order value -1 puts "name" ahead of the properties that keep the default order of 0 in
    /// JSON output; get and set pass straight through to the base tree item.
    /// </summary>
    [JsonPropertyOrder(-1)]
    [JsonPropertyName("name")]
    public override string Name
    {
        get => base.Name;
        set => base.Name = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string Author
    {
        get => _author;
        set => _author = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public DateTime CreatedDate
    {
        get => _createdDate;
        // ToUniversalTime shifts Local values and treats Unspecified values as local time; values
        // already of Utc kind are kept unchanged.
        set => _createdDate = value.ToUniversalTime();
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string Description
    {
        get => _description;
        set => _description = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string UserSecretsId
    {
        get => _userSecretsId;
        set => _userSecretsId = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string ApplicationName
    {
        // The getter falls back to Name. The setter stores null when the value equals the current
        // Name, so the property keeps following later renames. Example: with Name "Shop", setting
        // "Shop" stores null; after renaming to "Store" the getter returns "Store". Setting
        // "ShopApp" is stored and stays fixed.
        get => _applicationName ?? Name;
        set => _applicationName = value == Name? null:value;
    }
    
    private string _solutionFileName;
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string SolutionFileName
    {
        // Same null-when-equal-to-Name rule as ApplicationName: an explicit file name is kept only
        // when it differs from Name.
        get => _solutionFileName ?? Name;
        set => _solutionFileName = value == Name? null:value;
    }

    private string _namespacePrefix;
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string NamespacePrefix
    {
        // Same rule again: the prefix tracks Name unless it was set to something different.
        get => _namespacePrefix ?? Name;
        set => _namespacePrefix = value == Name? null:value;
    }

    [ByteColorJsonConverter]
    public byte[] ModuleColor
    {
        // The ??= style fallback writes the substitute triple into the field on the first read
        // after null was assigned.
        get => _moduleColor ?? (_moduleColor = [ 100, 149, 237 ]);
        set => _moduleColor = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public int IngressPort
    {
        get => _ingressPort;
        set => _ingressPort = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public int ApiPort
    {
        get => _apiPort;
        set => _apiPort = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string AdminLogin
    {
        // Assigning null is allowed. The next read restores DefaultAdminLogin and stores it back
        // into the field.
        get => _adminLogin ??= DefaultAdminLogin;
        set => _adminLogin = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string AdminPassword
    {
        // Same reset-on-null behaviour, here falling back to DefaultAdminPassword.
        get => _adminPassword ??= DefaultAdminPassword;
        set => _adminPassword = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool AllowRegistration
    {
        get => _allowRegistration;
        set => _allowRegistration = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool AllowPasswordRestore
    {
        get => _allowPasswordRestore;
        set => _allowPasswordRestore = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string PasswordSalt
    {
        get => _passwordSalt;
        set => _passwordSalt = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool UseEmailVerification
    {
        get => _useEmailVerification;
        set => _useEmailVerification = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public int WebClientAngularPort
    {
        get => _webClientAngularPort;
        set => _webClientAngularPort = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool ExportMcpRegistriesFromDomain
    {
        get => _exportMcpRegistriesFromDomain;
        set => _exportMcpRegistriesFromDomain = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool McpExposeSystemObjects
    {
        get => _mcpExposeSystemObjects;
        set => _mcpExposeSystemObjects = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool McpAppsettingsEnabled
    {
        get => _mcpAppsettingsEnabled;
        set => _mcpAppsettingsEnabled = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool McpAppsettingsAllowActions
    {
        get => _mcpAppsettingsAllowActions;
        set => _mcpAppsettingsAllowActions = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool McpAppsettingsAllowDelete
    {
        get => _mcpAppsettingsAllowDelete;
        set => _mcpAppsettingsAllowDelete = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public int McpAppsettingsMaxPageSize
    {
        get => _mcpAppsettingsMaxPageSize;
        // Zero or negative input is replaced by 100, and positive values are kept. Examples: -5
        // stores 100, 0 stores 100, 50 stores 50.
        set => _mcpAppsettingsMaxPageSize = value <= 0 ? 100 : value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool McpAppsettingsEnableWriteTools
    {
        get => _mcpAppsettingsEnableWriteTools;
        set => _mcpAppsettingsEnableWriteTools = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool McpAppsettingsEnableQueryTools
    {
        get => _mcpAppsettingsEnableQueryTools;
        set => _mcpAppsettingsEnableQueryTools = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public bool McpAppsettingsEnableSchemaTools
    {
        get => _mcpAppsettingsEnableSchemaTools;
        set => _mcpAppsettingsEnableSchemaTools = value;
    }

    private string _defaultDecimalSeparator;
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string DefaultDecimalSeparator
    {
        get
        {
            // When the separator is null or empty, it is taken from the current thread's culture
            // on first read and cached. The stored value then depends on the culture of the thread
            // that read it first: en-US gives ".", de-DE gives ",". Setting null or "" causes it
            // to be captured again on the next read.
            if (string.IsNullOrEmpty(_defaultDecimalSeparator))    
            {
                _defaultDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            }
            return _defaultDecimalSeparator;
        }   
        set => _defaultDecimalSeparator = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public Guid ReportingModuleGuid
    {
        get
        {
            // This getter never returns Guid.Empty: an empty value is replaced on read, and the
            // replacement is kept in the field.
            if (_reportingModuleGuid == Guid.Empty)
            {
                _reportingModuleGuid = Guid.NewGuid();
            }               
            return _reportingModuleGuid;
        }   
        set => _reportingModuleGuid = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public CommonResources CommonResources
    {
        // A new CommonResources is created on first read when none was set or loaded.
        get => _commonResources ?? (_commonResources = new CommonResources());
        set => _commonResources = value;
    }

    /// <summary>
    /// These reference-valued settings use their own JSON converter attributes. They have no
    /// defaults and are null until assigned.
    /// </summary>
    [DatabaseConnectionLinkJsonConverter]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public IDatabaseConnection DefaultConnection
    {
        get => _defaultConnection;
        set => _defaultConnection = value;
    }
        
    [FileStorageLinkJsonConverter]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public IFileStorage ReportingFileStorage
    {
        get => _reportingFileStorage;
        set => _reportingFileStorage = value;
    }

    [FileStorageLinkJsonConverter]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public IFileStorage DefaultFileStorage
    {
        get => _defaultFileStorage;
        set => _defaultFileStorage = value;
    }

    [NotifierLinkJsonConverter]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public INotifier SystemEmailNotifier
    {
        get => _systemEmailNotifier;
        set => _systemEmailNotifier = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public ResFileLink SplashBackgroundRes
    {
        get => _splashBackgroundRes;
        set => _splashBackgroundRes = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public ResFileLink ApplicationIconRes
    {
        get => _applicationIconRes;
        set => _applicationIconRes = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string ReportsOriginServerPath
    {
        get => _reportsOriginServerPath;
        set => _reportsOriginServerPath = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public Version DomainVersion
    {
        // Each version getter stores its default on the first read while the field is null, so a
        // loaded value always takes precedence.
        get => _domainVersion??(_domainVersion=new Version("1.0.0.0"));
        set => _domainVersion = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public Version OriginVersion
    {
        get => _originVersion??(_originVersion=new Version("0.0.0.0"));
        set => _originVersion = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public Version SystemVersion
    {
        get => _systemVersion??(_systemVersion=new Version("1.0.0.17"));
        set => _systemVersion = value;
    }

    /// <summary>
    /// Fixed development host strings; they are computed, not stored, and are excluded from JSON.
    /// </summary>
    [JsonIgnore]
    public string DevelopmentApiHost => "https://localhost";
    [JsonIgnore]
    public string DevelopmentWebClientHost => "http://localhost";

    /// <summary>
    /// Both overrides carry JsonIgnore, so the base tree item's path and folder data are not
    /// written for the module.
    /// </summary>
    [JsonIgnore]
    public override string RelativeTreePathForJsonSerialization { get; set; }
    [JsonIgnore]
    public override List<string> FoldersForJsonSerialization { get; set; }

    /// <summary>
    /// Sets only the three descriptive properties. Everything else keeps its initializer or lazy
    /// defaults.
    /// </summary>
    public void Init(string name, string author, string description)
    {
        Name = name;
        Author = author;
        Description = description;
    }

    /// <summary>
    /// Combines internal data objects and external-source ones into a single contract sequence. The
    /// Cast lets the Union compile, which requires external-source objects to be IDataObject as
    /// well. Union also drops duplicates by default equality.
    /// </summary>
    IEnumerable<Contracts.DataObjects.IDataObject> Contracts.Solution.IDataObjectContainer.DataObjects => DataObjects.Cast<Contracts.DataObjects.IDataObject>().Union(ExternalSourceDataObjects);

    /// <summary>
    /// These explicit interface members expose the AdvList views as plain enumerables typed to the
    /// contract interfaces.
    /// </summary>
    IEnumerable<Contracts.ExternalSourceDataObjects.IExternalSourceDataObject> Contracts.Solution.IExternalSourceDataObjectContainer.ExternalSourceDataObjects => ExternalSourceDataObjects;

    IEnumerable<Contracts.Wizards.IWizard> Contracts.Solution.IModule.Wizards => Wizards;

    IEnumerable<Contracts.Contexts.IGlobalContext> Contracts.Solution.IModule.ClientGlobalContexts => ClientContexts;
    IEnumerable<Contracts.Contexts.IGlobalContext> Contracts.Solution.IModule.ServerGlobalContexts => ServerContexts;
 
    IEnumerable<IFileStorage>    Contracts.Solution.IModule.FileStorages => FileStorages;

    /// <summary>
    /// Excluded from serialization, so after loading the manager is recreated lazily on the first
    /// GetTypesManager call.
    /// </summary>
    [NonSerialized]
    private IDataTypeManager _typesManager;
        
    /// <summary>
    /// Creates the module's data type manager once per instance and reuses it; GetDataTypes calls
    /// this for every descriptor it builds.
    /// </summary>
    public IDataTypeManager GetTypesManager()
    {
        return _typesManager ?? (_typesManager = new Types.ModuleDataTypeManager(this));
    }

    [NonSerialized]
    private ProjectDatatypeHandleRegistry _datatypeHandleRegistry;

    /// <summary>
    /// Creates the registry on first call and returns the same instance afterwards. The
    /// DatatypeHandleRegistry property below does not create it and returns null until this has
    /// run.
    /// </summary>
    internal ProjectDatatypeHandleRegistry EnsureDatatypeHandleRegistry()
    {
        return _datatypeHandleRegistry ?? (_datatypeHandleRegistry = new ProjectDatatypeHandleRegistry());
    }

    internal ProjectDatatypeHandleRegistry DatatypeHandleRegistry => _datatypeHandleRegistry;

    [NonSerialized]
    private Contracts.Solution.IGlobalExpressionLinksManager _linksManager;

    /// <summary>
    /// Created on first request with this module and cached; the field is excluded from
    /// serialization like the other managers.
    /// </summary>
    public Contracts.Solution.IGlobalExpressionLinksManager GetLinksManager()
    {
        return _linksManager ?? (_linksManager = new GlobalExpressionLinksManager(this));
    }

    /// <summary>
    /// Resolves a Guid in a fixed order, and the first hit wins. Order: built-in types from
    /// DataTypeExtensions; then the module's enums, custom types and entities; then handle registry
    /// entries; then entity key types. Returns null when nothing matches.
    /// </summary>
    public IDataType GetDataType(Guid dataTypeKey)
    {
        var dataType = DataTypeExtensions.GetDataType(dataTypeKey);
        if (dataType != null)
        {
            return dataType;
        }

        // Casting Enums to ITypeDefinition lets enums, custom types and entities be unioned into
        // one sequence and matched on the definition's Guid. The definition's DataType is
        // returned, not the definition itself.
        var addedOrEditedType = Enums
            .Cast<ITypeDefinition>()
            .Union(CustomTypes)
            .Union(this.GetAllEntities())
            .FirstOrDefault(e => e.Guid == dataTypeKey);
        if (addedOrEditedType != null)
        {
            return addedOrEditedType.DataType;
        }

        // Skipped when the registry was never created. The null-conditional call yields null, and
        // the comparison with true is then false.
        if (_datatypeHandleRegistry?.TryGetByGuid(dataTypeKey, out var handle) == true)
        {
            return handle;
        }

        // Last resort: matches the Guid against each entity's key data type, which the definition
        // search above does not cover.
        return this.GetAllEntities()
            .Select(e => e.KeyDataType)
            .FirstOrDefault(k => k.Guid == dataTypeKey);
    }

    /// <summary>
    /// An iterator: nothing is evaluated until enumeration, and results reflect the collections at
    /// that moment. Built-in types come first, then module types per flag in a fixed order. The
    /// collection argument is passed through to every descriptor. The final boolean asks for a
    /// nullable variant.
    /// </summary>
    public IEnumerable<DataTypeDescriptor> GetDataTypes(DataTypeClasses classes, bool collection)
    {
        var classDataTypes = DataTypeExtensions.GetTypes(classes, collection);
        foreach (var dataTypeDescriptor in classDataTypes)
        {
            yield return dataTypeDescriptor;
        }

        if (classes.HasFlag(DataTypeClasses.Enum))
        {
            foreach (var enumType in Enums)
            {
                yield return DataTypeExtensions.GetDataTypeDescriptor(GetTypesManager(), enumType.DataType, collection, false);
            }
        }

        // With EnumNullable alone, every enum yields a nullable descriptor. With Enum set too,
        // only enums whose type is a value type get the extra nullable entry. Example:
        // Enum|EnumNullable with enums A and B yields non-nullable A and B, then nullable versions
        // of those that are value types.
        if (classes.HasFlag(DataTypeClasses.EnumNullable))
        {
            var enums = Enums.Select(e => e.DataType);
            if (classes.HasFlag(DataTypeClasses.Enum))
            {
                enums = enums.Where(t => t.IsValueType(GetTypesManager()));
            }

            foreach (var enumDataType in enums)
            {
                yield return DataTypeExtensions.GetDataTypeDescriptor(GetTypesManager(), enumDataType, collection, true);
            }
        }

        if (classes.HasFlag(DataTypeClasses.Custom))
        {
            foreach (var customTypeDataType in CustomTypes)
            {
                yield return DataTypeExtensions.GetDataTypeDescriptor(GetTypesManager(), customTypeDataType.DataType, collection, false);
            }
        }

        // Same rule as for enums: when Custom is also requested, only value-type custom types add
        // a nullable descriptor.
        if (classes.HasFlag(DataTypeClasses.CustomNullable))
        {
            var customTypes = CustomTypes.Select(e => e.DataType);
            if (classes.HasFlag(DataTypeClasses.Custom))
            {
                customTypes = customTypes.Where(t => t.IsValueType(GetTypesManager()));
            }

            foreach (var customTypeDataType in customTypes)
            {
                yield return DataTypeExtensions.GetDataTypeDescriptor(GetTypesManager(), customTypeDataType, collection, true);
            }
        }

        // Data objects, queries and external-source objects are always described as non-nullable.
        if (classes.HasFlag(DataTypeClasses.DataObject))
        {
            foreach (var dataObject in DataObjects)
            {
                yield return DataTypeExtensions.GetDataTypeDescriptor(GetTypesManager(), dataObject.DataType, collection, false);
            }
        }

        if (classes.HasFlag(DataTypeClasses.DataQuery))
        {
            foreach (var dataSourceDataObject in DataQueries)
            {
                yield return DataTypeExtensions.GetDataTypeDescriptor(GetTypesManager(), dataSourceDataObject.DataType, collection, false);
            }
        }

        if (classes.HasFlag(DataTypeClasses.ExternalSourceDataObject))
        {
            foreach (var externalSourceDataObject in ExternalSourceDataObjects)
            {
                yield return DataTypeExtensions.GetDataTypeDescriptor(GetTypesManager(), externalSourceDataObject.DataType, collection, false);
            }
        }

        // The key-type flags add descriptors for each item's KeyDataType through the helper
        // projections defined above.
        if (classes.HasFlag(DataTypeClasses.DataObjectKey))
        {
            var dataObjectKeyDataTypes = GetDataObjectKeyDataTypes();
            foreach (var dataType in dataObjectKeyDataTypes)
            {
                yield return DataTypeExtensions.GetDataTypeDescriptor(GetTypesManager(), dataType, collection, false);
            }
        }

        if (classes.HasFlag(DataTypeClasses.DataQueryKey))
        {
            var dataSourceEntityKeyDataTypes = GetDataQueryKeyDataTypes();
            foreach (var dataType in dataSourceEntityKeyDataTypes)
            {
                yield return DataTypeExtensions.GetDataTypeDescriptor(GetTypesManager(), dataType, collection, false);
            }
        }

        if (classes.HasFlag(DataTypeClasses.ExternalSourceDataObjectKey))
        {
            var dataSourceEntityKeyDataTypes = GetExternalSourceDataObjectKeyDataTypes();
            foreach (var dataType in dataSourceEntityKeyDataTypes)
            {
                yield return DataTypeExtensions.GetDataTypeDescriptor(GetTypesManager(), dataType, collection, false);
            }
        }
    }

    /// <summary>
    /// For clients, returns client contexts plus server contexts not marked private. Otherwise
    /// returns the server contexts only. Union removes duplicates.
    /// </summary>
    public IEnumerable<Contracts.Contexts.IGlobalContext> GetGlobalContexts(bool forClient = false)
    {
        if (forClient) return ClientContexts.Cast<Contracts.Contexts.IGlobalContext>().Union(
            ServerContexts.Where(c=>!c.IsPrivate));

        return ServerContexts;
    }

    /// <summary>
    /// Unlike GetGlobalContexts this includes private server contexts. GetTreeItems uses it when
    /// asked for GlobalContext.
    /// </summary>
    private IEnumerable<GlobalContext> GetAllGlobalContexts()
    {
        return ClientContexts.Cast<GlobalContext>().Union(ServerContexts);
    }

    /// <summary>
    /// Returns the first format whose default list contains an entry with the same Guid and the
    /// same IsCollection value. A format set for a single value therefore does not apply to a
    /// collection of that type. When several formats match, the order of Formats decides; null when
    /// none match.
    /// </summary>
    public Contracts.Formatting.IValueFormatting GetFormat(DataTypeHandle dataType)
    {
        return Formats.FirstOrDefault(f => f.DefaultForDataTypes.Any(t => t.Guid == dataType.Guid && t.IsCollection == dataType.IsCollection));
    }

    /// <summary>
    /// Null input is ignored. Otherwise the other module's permission, group and collection
    /// references are taken over directly, so both modules share the same instances. Scalar
    /// settings, toolbar, resources and link properties are not copied.
    /// </summary>
    internal void CopyFrom(Module module)
    {
        if (module == null) return;
        _globalPermissions = module._globalPermissions;
        _domainEntityGroups = module._domainEntityGroups;
        _domainFieldGroups = module._domainFieldGroups;
        _dataObjects = module._dataObjects;
        _externalSourceDataObjects = module._externalSourceDataObjects;
        _clientActionServices = module._clientActionServices;
        _serverActionServices = module._serverActionServices;
        _clientContexts = module._clientContexts;
        _serverContexts = module._serverContexts;
        _connections = module._connections;
        _azureConnections = module._azureConnections;
        _fileStorages = module._fileStorages;
        _notifiers = module._notifiers;
        _formats = module._formats;
        _enumTypes = module._enumTypes;
        _customTypes = module._customTypes;
        _controls = module._controls;
        _dataSources = module._dataSources;
        _screenGroups = module._screenGroups;
        _wizards = module._wizards;
        _workflows = module._workflows;
        _agents = module._agents;
        // Clearing the cached views is needed because each accessor returns its cached AdvList.
        // Without this step the views would still be the ones built before the backing lists were
        // replaced.
        _dataObjectsAdvList = null;
        _dataSourcesAdvList = null;
        _externalSourceDataObjectsAdvList = null;
        _screenGroupsAdvList = null;
        _wizardsAdvList = null;
        _workflowsAdvList = null;
        _agentsAdvList = null;
        _clientActionServicesAdvList = null;
        _serverActionServicesAdvList = null;
        _clientContextsAdvList = null;
        _serverContextsAdvList = null;
        _databaseConnectionsAdvList = null;
        _azureConnectionsAdvList = null;
        _fileStoragesAdvList = null;
        _enumTypesAdvList = null;
        _customTypesAdvList = null;
        _notifiersAdvList = null;
        _formatsAdvList = null;
        _controlsAdvList = null;
    }

    /// <summary>
    /// Maps requested interfaces and base types to aggregating queries and sends every other T to
    /// GetTreeItemList. Matching uses exact typeof equality, so a subtype of a listed type is not
    /// matched here. Example: T = IWizard returns WizardsColl cast to IWizard, while T = Wizard
    /// falls through and gets the same list from GetTreeItemList.
    /// </summary>
    internal IEnumerable<T> GetTreeItems<T>()
    {
        if (typeof(T) == typeof(Contracts.Screens.IDataSource))
        {
            return this.GetDataSources().Cast<T>();
        }
        if (typeof(T) == typeof(Contracts.Common.IEntity))
        {
            return this.GetAllEntities().Cast<T>();
        }
        if (typeof(T) == typeof(Contracts.DataObjects.IDataObject))
        {
            return this.GetAllDataObjects().Cast<T>();
        }
        if (typeof(T) == typeof(Contracts.Wizards.IWizard))
        {
            return WizardsColl.Cast<T>();
        }
        // The base GlobalContext type gets client and server contexts together, including private
        // ones.
        if (typeof(T) == typeof(Contexts.GlobalContext))
        {
            return GetAllGlobalContexts().Cast<T>();
        }     
        if (typeof(T) == typeof(Contracts.Domain.IDomainEntityGroup))
        {
            return DomainEntityGroups.Groups.Cast<T>();
        }
        if (typeof(T) == typeof(Contracts.Domain.IDomainFieldGroup))
        {
            return DomainFieldGroups.Groups.Cast<T>();
        }
        return GetTreeItemList<T>();
    }

    /// <summary>
    /// Returns the backing List itself rather than the AdvList view; the "Coll" accessor creates
    /// the list first if needed. Because each branch checks that T exactly equals the list's
    /// element type, the "as" conversion yields that list and not null.
    /// </summary>
    internal List<T> GetTreeItemList<T>()
    {
        if (typeof(T) == typeof(DataObjects.DataObject))
        {
            return DataObjectsColl as List<T>;
        }
        if (typeof(T) == typeof(DataQuery))
        {
            return DataQueriesColl as List<T>;
        }
        if (typeof(T) == typeof(ExternalSourceDataObject))
        {
            return ExternalSourceDataObjectsColl as List<T>;
        }
        if (typeof(T) == typeof(ScreenGroup))
        {
            return ScreenGroupsColl as List<T>;
        }
        if (typeof(T) == typeof(Wizard))
        {
            return WizardsColl as List<T>;
        }
        if (typeof(T) == typeof(WorkflowDefinition))
        {
            return WorkflowsColl as List<T>;
        }
        if (typeof(T) == typeof(AgentDefinition))
        {
            return AgentsColl as List<T>;
        }
        if (typeof(T) == typeof(ClientActionImplementationService))
        {
            return ClientActionServiceColl as List<T>;
        }
        if (typeof(T) == typeof(ServerActionImplementationService))
        {
            return ServerActionServiceColl as List<T>;
        }
        if (typeof(T) == typeof(ClientGlobalContext))
        {
            return ClientContextColl as List<T>;
        }
        if (typeof(T) == typeof(ServerGlobalContext))
        {
            return ServerContextColl as List<T>;
        }
        if (typeof(T) == typeof(IDatabaseConnection))
        {
            return DatabaseConnectionsColl as List<T>;
        }
        if (typeof(T) == typeof(IAzureConnection))
        {
            return AzureConnectionsColl as List<T>;
        }
        if (typeof(T) == typeof(IFileStorage))
        {
            return FileStoragesColl as List<T>;
        }
        if (typeof(T) == typeof(INotifier))
        {
            return NotifiersColl as List<T>;
        }
        if (typeof(T) == typeof(ValueFormatting))
        {
            return FormatsColl as List<T>;
        }
        if (typeof(T) == typeof(Control))
        {
            return ControlsColl as List<T>;
        }
        if (typeof(T) == typeof(EnumType))
        {
            return EnumTypesColl as List<T>;
        }
        if (typeof(T) == typeof(CustomType))
        {
            return CustomTypesColl as List<T>;
        }
        // Reached for any T without a branch above, for example string, so callers must ask only
        // for the item types listed here.
        throw new ArgumentOutOfRangeException($"Can't find list of object of type '{typeof(T)}'");
    }
}
