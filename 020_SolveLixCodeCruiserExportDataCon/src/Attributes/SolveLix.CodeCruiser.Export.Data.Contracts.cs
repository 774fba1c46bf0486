/*
 * Declares the contracts of a code-export pipeline. Sealed attribute classes bind a format to a
 * project item type, a file extension and sometimes an encoding. Parameterless attributes, plus a
 * lifetime enum, mark classes, constructors, parameters and assemblies for dependency resolution.
 * Interfaces describe database mappings, domain export objects, default images and template-driven
 * export. Only constructors and properties run code here; all behaviour comes from whatever reads
 * these attributes or implements these interfaces. On the template side, a pack chosen by type and
 * platform yields transformations whose TransformText produces text, and containers apply export
 * data to configurations and notify registered file handlers.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Attributes
{
    /// <summary>
    /// Maps .asax files to Content items. Like most formats here it passes no encoding, so the base
    /// constructor's default encoding applies.
    /// </summary>
    public sealed class MvcGlobalAsaxExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public MvcGlobalAsaxExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Content, ".asax")
        {
        }
    }

    /// <summary>
    /// Content format for .cshtml views. The item type and encoding choice match the .asax, .html,
    /// .js and .ts formats; only the extension differs.
    /// </summary>
    public sealed class MvcViewExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public MvcViewExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Content, ".cshtml")
        {
        }
    }

    public sealed class HtmlExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public HtmlExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Content, ".html")
        {
        }
    }

    public sealed class JavaScriptExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public JavaScriptExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Content, ".js")
        {
        }
    }

    public sealed class TypeScriptExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public TypeScriptExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Content, ".ts")
        {
        }
    }

    /// <summary>
    /// Passes exactly the same arguments as JsonConfigExportImportFormatAttribute, so the attribute
    /// type itself is the only thing that tells the two apart.
    /// </summary>
    public sealed class JsonExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public JsonExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Content, ".json")
        {
        }
    }

    public sealed class ScssExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public ScssExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Content, ".scss")
        {
        }
    }

    /// <summary>
    /// One of four .cs Compile formats that all use the UTF-8 BOM encoding. This one passes neither
    /// a third positional argument nor dependUpon, which is what separates it from the Form,
    /// UserControl and DependUpon formats.
    /// </summary>
    public sealed class SimpleManagedCodeExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public SimpleManagedCodeExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Compile, ".cs", encoding: ExportHelper.Utf8BomEncoding)
        {
        }
    }

    public sealed class FormExportImportFormatAttribute : ExportImportFormatAttribute
    {
        /// <summary>
        /// The third positional argument "Form" is the only difference from the simple .cs format.
        /// The named encoding argument skips any optional parameters that sit between.
        /// </summary>
        public FormExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Compile, ".cs", "Form", encoding: ExportHelper.Utf8BomEncoding)
        {
        }
    }

    public sealed class UserControlExportImportFormatAttribute : ExportImportFormatAttribute
    {
        /// <summary>
        /// Same as the Form format except that the third positional argument is "UserControl".
        /// </summary>
        public UserControlExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Compile, ".cs", "UserControl", encoding: ExportHelper.Utf8BomEncoding)
        {
        }
    }

    public sealed class SqlScriptExportImportFormatAttribute : ExportImportFormatAttribute
    {
        /// <summary>
        /// SQL scripts are registered with item type None, so they are not Compile or Content
        /// items, yet they still get the UTF-8 BOM encoding.
        /// </summary>
        public SqlScriptExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.None, ".sql", encoding: ExportHelper.Utf8BomEncoding)
        {
        }
    }

    public sealed class EmbeddedResourceExportImportFormatAttribute : ExportImportFormatAttribute
    {
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, unlike the UTF-8 BOM used by the .cs, .sql and
        /// OpenAPI formats, so .resx text goes through a different byte encoding.
        /// </summary>
        public EmbeddedResourceExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.EmbeddedResource, ".resx", encoding: Encoding.Unicode)
        {
        }
    }

    public sealed class EmbeddedResourceSvgExportImportFormatAttribute : ExportImportFormatAttribute
    {
        /// <summary>
        /// .svg, .png and .ico are all EmbeddedResource formats that pass no encoding.
        /// </summary>
        public EmbeddedResourceSvgExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.EmbeddedResource, ".svg")
        {
        }
    }

    public sealed class EmbeddedResourceImageExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public EmbeddedResourceImageExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.EmbeddedResource, ".png")
        {
        }
    }

    public sealed class EmbeddedResourceIconExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public EmbeddedResourceIconExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.EmbeddedResource, ".ico")
        {
        }
    }

    public sealed class DependUponExportImportFormatAttribute : ExportImportFormatAttribute
    {
        /// <summary>
        /// A .cs Compile format that sets dependUpon to true; otherwise its arguments match the
        /// simple managed code format.
        /// </summary>
        public DependUponExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Compile, ".cs", dependUpon: true, encoding: ExportHelper.Utf8BomEncoding)
        {
        }
    }

    public sealed class XmlResourceExportImportFormatAttribute : ExportImportFormatAttribute
    {
        /// <summary>
        /// .xml files are mapped to EmbeddedResource, not Content, unlike .config and the JSON
        /// Content formats.
        /// </summary>
        public XmlResourceExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.EmbeddedResource, ".xml")
        {
        }
    }

    public sealed class ConfigExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public ConfigExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Content, ".config")
        {
        }
    }

    /// <summary>
    /// Its arguments are identical to JsonExportImportFormatAttribute's: Content, ".json" and the
    /// default encoding.
    /// </summary>
    public sealed class JsonConfigExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public JsonConfigExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.Content, ".json")
        {
        }
    }

    public sealed class OpenApiJsonDocumentExportImportFormatAttribute : ExportImportFormatAttribute
    {
        /// <summary>
        /// Shares the .json extension with the two Content JSON formats, but uses item type None
        /// and the UTF-8 BOM encoding, so the same extension can be written differently depending
        /// on which attribute is chosen.
        /// </summary>
        public OpenApiJsonDocumentExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.None, ".json", encoding: ExportHelper.Utf8BomEncoding)
        {
        }
    }

    public sealed class OpenApiYamlDocumentExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public OpenApiYamlDocumentExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.None, ".yaml", encoding: ExportHelper.Utf8BomEncoding)
        {
        }
    }

    /// <summary>
    /// The MSBuild .props and .targets formats both use item type None with the default encoding.
    /// </summary>
    public sealed class MSBuildPropsExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public MSBuildPropsExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.None, ".props")
        {
        }
    }

    public sealed class MSBuildTargetsExportImportFormatAttribute : ExportImportFormatAttribute
    {
        public MSBuildTargetsExportImportFormatAttribute()
            : base(Transformation.ProjectItemTypes.None, ".targets")
        {
        }
    }
}

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Applies to classes only. The lifetime falls back to ResolveDependencyScoped when omitted,
    /// and SkipGenerateInterface stays false unless set in the attribute usage.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
        public bool SkipGenerateInterface { get; set; }
    }

    /// <summary>
    /// AllowMultiple is true, so one class can carry several contracts, each naming its own
    /// interface type definition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // CastParameters starts as true and stays true unless the usage sets CastParameters =
            // false. AllowNotSupportedMethods keeps the bool default of false.
            CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }
        public bool CastParameters { get; set; }
        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// A marker for constructors with no data; its meaning comes only from its presence.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
    }

    /// <summary>
    /// The parameter markers here and at the next class carry no data. Each is a distinct attribute
    /// type, so applying one does not block the other on the same parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a class or interface type rather than a single parameter. With no Inherited setting,
    /// AttributeUsage's default of true applies.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
    }

    /// <summary>
    /// Allowed on classes and interfaces. The lifetime defaults to ResolveDependencyScoped, and
    /// CustomFactoryMethodName stays null unless assigned.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Inherited = false means a derived class does not pick this marker up from its base. Every
    /// other attribute in this namespace keeps the default of inheriting.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
    }

    /// <summary>
    /// Assembly-level attribute that only stores the given method name as a plain string. Nothing
    /// here checks that it is non-null or names a real method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Readonly backing field set once by the constructor and returned unchanged by
        /// DependenciesMethod.
        /// </summary>
        private readonly string dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            this.dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod => dependenciesMethod;
    }

    /// <summary>
    /// Members start at 1, so default(ResolveDependencyLifetime) is 0, which matches no named
    /// member. The attribute constructors avoid that value by naming ResolveDependencyScoped as
    /// their default argument.
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Database
{
    /// <summary>
    /// None is 0, so a default-initialised value of this enum reads as None rather than Identity or
    /// Computed.
    /// </summary>
    public enum DatabaseGeneratedOption
    {
        None = 0,
        Identity = 1,
        Computed = 2
    }

    /// <summary>
    /// Describes how one entity class maps to a schema and table. PKProperties is an indexed
    /// read-only list, while Properties and IgnoredProperties are plain sequences. Relations are
    /// not a property: they are computed on request and need a data type manager.
    /// </summary>
    public interface IDataObjectDatabaseMappingExport : CodeCruiser.Data.Contracts.Export.IExportDataTypeConsumer, Transformation.Data.INamedTextTransformExportData
    {
        string EntityClassName { get; }
        string SchemaName { get; }
        string TableName { get; }
        string TableMappingName { get; }

        IReadOnlyList<CodeCruiser.Data.Contracts.Common.IEntityField> PKProperties { get; }

        IEnumerable<IDataObjectPropertyDatabaseMappingExport> Properties { get; }
        IEnumerable<CodeCruiser.Data.Contracts.DataObjects.IDataObjectProperty> IgnoredProperties { get; }

        IEnumerable<IDataObjectRelationDatabaseMappingExport> GetRelations(
            DatatypeSystem.Contracts.IDataTypeManager manager);
    }

    public interface IDataObjectPropertyDatabaseMappingExport : DatatypeSystem.Contracts.ITyped, DatatypeSystem.Contracts.ICodeObject
    {
        string EntityClassName { get; }
        string ColumnName { get; }
        bool IsRequired { get; }
        DatabaseGeneratedOption DatabaseGenerated { get; }
        bool IsUnicode { get; }
        /// <summary>
        /// HasPrecision is a flag separate from the nullable Precision and Scale values below.
        /// </summary>
        bool HasPrecision { get; }
        /// <summary>
        /// byte? limits precision to 0 through 255, and sbyte? limits scale to -128 through 127.
        /// Either can be null.
        /// </summary>
        byte? Precision { get; }
        sbyte? Scale { get; }
    }

    /// <summary>
    /// KeyFields and ParentKeyFields are mutable ICollection values, not read-only views.
    /// ToParentField and ToChildField each hold a single navigation field per direction.
    /// </summary>
    public interface IDataObjectRelationDatabaseMappingExport
    {
        string ChildEntityClassName { get; }
        string ParentEntityClassName { get; }
        bool IsOptional { get; }
        bool OneToOne { get; }

        ICollection<CodeCruiser.Data.Contracts.Common.IEntityField> KeyFields { get; }
        ICollection<CodeCruiser.Data.Contracts.Common.IEntityField> ParentKeyFields { get; }
        CodeCruiser.Data.Contracts.Common.IEntityField ToParentField { get; }
        CodeCruiser.Data.Contracts.Common.IEntityField ToChildField { get; }
    }

    /// <summary>
    /// Converts a mapped data object into its export form, either whole through Convert or name by
    /// name through the Get methods. GetMappingNames maps a raw schema and table pair to a tuple
    /// whose elements are named SchemaName and TableName.
    /// </summary>
    public interface IDatabaseMappingManager : SolveLix.Database.Contracts.Objects.IDatabaseItem
    {
        IDataObjectDatabaseMappingExport Convert(CodeCruiser.Data.Contracts.DataObjects.IDataObjectDatabaseMapped data);
        string GetSchemaName(CodeCruiser.Data.Contracts.DataObjects.IDataObjectDatabaseMapped data);
        string GetTableName(CodeCruiser.Data.Contracts.DataObjects.IDataObjectDatabaseMapped data);
        string GetTableMappingName(CodeCruiser.Data.Contracts.DataObjects.IDataObjectDatabaseMapped data);
        (string SchemaName, string TableName) GetMappingNames(string schemaName, string tableName);

        /// <summary>
        /// Building a property needs the owning entity class name, and building a relation needs
        /// the data type manager, which matches the same parameter on GetRelations.
        /// </summary>
        IDataObjectPropertyDatabaseMappingExport CreateProperty(CodeCruiser.Data.Contracts.DataObjects.IPlainDataObjectPropertyDatabaseMapped property,
                                                                 string entityClassName);
        IDataObjectRelationDatabaseMappingExport CreateRelation(CodeCruiser.Data.Contracts.DataObjects.IRelation relation,
                                                                 DatatypeSystem.Contracts.IDataTypeManager manager);

        /// <summary>
        /// Takes one Type and returns another.
        /// </summary>
        Type ResolveCompatibleType(Type type);
        Transformation.ISqlPlatform SqlPlatform { get; }
        string FilesTableName { get; }
    }
}

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Domain
{
    public interface ICUDActionExport : ISysObjectExport, CodeCruiser.Data.Contracts.Common.ISecured, Transformation.Data.INamedTextTransformExportData
    {
        string MetadataKeyCodeName { get; }
    }

    /// <summary>
    /// Primary-key and non-key properties are exposed as two separate ordered lists.
    /// GetAllObjectProperties is a method returning a read-only collection, and GetKeyType needs an
    /// export data type manager to produce its string.
    /// </summary>
    public interface IEntityExport : ISysObjectExport, CodeCruiser.Data.Contracts.Common.ISecured, Transformation.Data.INamedTextTransformExportData, CodeCruiser.Data.Contracts.Export.IExportDataTypeConsumer
    {
        CodeCruiser.Data.Contracts.Common.IEntity Data { get; }
        bool HasClassicId { get; }

        IReadOnlyList<IObjectPropertyExport> ObjectPKProperties { get; }
        IReadOnlyList<IObjectPropertyExport> ObjectNonPKProperties { get; }

        IEnumerable<IObjectPropertyExport> FileLinkProperties { get; }
        bool HasMultiKey { get; }
        string GetKeyType(CodeCruiser.Data.Contracts.Export.IExportDataTypeManager manager);

        string ClassName { get; }
        bool HasFileLinks { get; }
        bool IsFileHolder { get; }
        bool IsExternalSource { get; }
        IReadOnlyCollection<ICUDActionExport> CUDActions { get; }
        IReadOnlyCollection<IObjectPropertyExport> GetAllObjectProperties();
    }

    /// <summary>
    /// The out modifier makes T covariant, so an IEntityExport&lt;Derived&gt; converts to
    /// IEntityExport&lt;Base&gt;. The new Data hides the base Data with a T-typed version, so the
    /// Data a caller sees depends on the reference type they hold.
    /// </summary>
    public interface IEntityExport<out T> : IEntityExport where T : CodeCruiser.Data.Contracts.Common.IEntity
    {
        new T Data { get; }
    }

    /// <summary>
    /// Adds an ObjectId to the id source; GetNextId itself comes from IKeysContext.
    /// </summary>
    public interface IFieldKeysContext : IKeysContext
    {
        int ObjectId { get; }
    }

    public interface IKeysContext
    {
        int GetNextId();
    }

    /// <summary>
    /// The new Parent narrows ISysObjectExport.Parent to IEntityExport. A caller holding this
    /// interface gets the entity parent, while one holding ISysObjectExport gets the base property.
    /// </summary>
    public interface IObjectPropertyExport : ISysFieldExport, ISysObjectExport, CodeCruiser.Data.Contracts.Common.ISecured, Transformation.Data.INamedTextTransformExportData, DatatypeSystem.Contracts.ITyped
    {
        new IEntityExport Parent { get; }
        bool IsJsonIgnore { get; }
        bool IsHidden { get; }

        CodeCruiser.Data.Contracts.Common.EntityFieldType FieldType { get; }
        string FileStorageName { get; }
        string FileStoragePathPostfix { get; }

        SolveLix.Database.Contracts.Objects.IDatabaseFieldSettings DatabaseField { get; }
    }

    public interface ISysFieldExport : ISysObjectExport, CodeCruiser.Data.Contracts.Common.ISecured, Transformation.Data.INamedTextTransformExportData, DatatypeSystem.Contracts.ITyped
    {
        CodeCruiser.Data.Contracts.Common.IEntityField Data { get; }
    }

    /// <summary>
    /// Every export object exposes both a Parent reference and a numeric ParentId. Its Children are
    /// typed as field exports, not as general object exports.
    /// </summary>
    public interface ISysObjectExport : CodeCruiser.Data.Contracts.Common.ISecured, Transformation.Data.INamedTextTransformExportData
    {
        string CodeName { get; }
        string AutoGeneratedPermissionCodeName { get; }
        string DisplayName { get; }
        string Description { get; }
        Guid Guid { get; }
        bool IsSystem { get; }

        CodeCruiser.Data.Contracts.Objects.SysObjectType Type { get; }
        int ObjectId { get; }

        ISysObjectExport Parent { get; }
        int ParentId { get; }

        SolveLix.Database.Contracts.IDbObject DbObject { get; }

        IEnumerable<ISysFieldExport> Children { get; }
    }

    public interface ISysObjectsContext
    {
        /// <summary>
        /// Looks up the export object that corresponds to a given entity.
        /// </summary>
        ISysObjectExport Get(CodeCruiser.Data.Contracts.Common.IEntity entity);
    }
}

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Images
{
    public interface IDefaultImageCreator
    {
        /// <summary>
        /// Produces a sequence of PNG resource files for one data object. The splash method takes
        /// its color as a raw byte array and returns the image as bytes.
        /// </summary>
        IEnumerable<ImagePngResourceFile> CreateEmptyImages(CodeCruiser.Data.Contracts.DataObjects.IDataObject dataObject);
        byte[] CreateDefaultSplashByteArray(string applicationName, string description, byte[] color);
    }
}

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    /// <summary>
    /// Returns nothing; it receives a relative path together with the configuration it belongs to.
    /// </summary>
    public delegate void ExportFileHandlerDelegate(string relativePath,
                                                   Transformation.IExportImportConfiguration context);

    public interface IExportContainer
    {
        CodeCruiser.Data.Contracts.Export.IExportDataTypeManager TypesManager { get; }
        void Apply(Transformation.IExportImportProfile profile);
        Transformation.IExportImportConfiguration ApplyData(Transformation.Data.IExportData exportObject);
        /// <summary>
        /// extraPath defaults to null and overrideExisted to false, so a call with only data and a
        /// path passes both defaults.
        /// </summary>
        Transformation.IExportImportConfiguration ApplyData(Transformation.Data.IExportData exportObject, string path,
                                                            string extraPath = null,
                                                            bool overrideExisted = false);
        /// <summary>
        /// The overload that takes a parent configuration is the third of three ApplyData forms;
        /// each one returns an IExportImportConfiguration.
        /// </summary>
        Transformation.IExportImportConfiguration ApplyData(Transformation.Data.IExportData exportObject,
                                                            Transformation.IExportImportConfiguration parentConfiguration);
        void Apply(IEnumerable<Transformation.IExportImportProfile> profiles);
        /// <summary>
        /// Handlers are registered one at a time, and ClearHandlers removes them as a group.
        /// </summary>
        void RegisterHandler(ExportFileHandlerDelegate handler);
        void ClearHandlers();
    }

    public interface IExportManager
    {
        Transformation.IPlatform Platform { get; }
        SolveLix.Common.Logging.ITrace Trace { get; set; }
        /// <summary>
        /// Reports the outcome of exporting one file as a bool. Trace is settable, so the logger
        /// can be swapped after construction.
        /// </summary>
        bool ExportFile(ITransformationContext context);
    }

    public interface IGuiSettingsContext
    {
        /// <summary>
        /// Four overloads resolve a field's data type string: from a typed member, from a typed
        /// member with an explicit types manager, from a screen block property, or directly from a
        /// data type Guid key.
        /// </summary>
        string GetFieldDataType(DatatypeSystem.Contracts.ITypedMember field);
        string GetFieldDataType(DatatypeSystem.Contracts.ITypedMember field,
                                DatatypeSystem.Contracts.IDataTypeManager typesManager);
        string GetFieldDataType(CodeCruiser.Data.Contracts.ScreenBlocks.IScreenBlockProperty property);
        string GetFieldDataType(Guid dataTypeKey);
    }

    public interface IInitializationExportContext : Transformation.ITemplateExportContext
    {
        CodeCruiser.Data.Contracts.Solution.ISolution Solution { get; }
        CodeCruiser.Data.Contracts.Resources.IResourceManager BinaryResourceManager { get; }

        IEnumerable<StandardProjects> GetFolderProjects();
        CodeCruiser.Data.Contracts.Export.ICommonUsings GetCommonUsings(StandardProjects project);
    }

    public interface IPlatformController
    {
        Transformation.IPlatform Platform { get; }
        /// <summary>
        /// Template packs are looked up by Type in a read-only dictionary, so each Type maps to at
        /// most one pack per controller.
        /// </summary>
        IReadOnlyDictionary<Type, ITemplatePack> TemplatePacks { get; }
    }

    public interface IPlatformControllerFactory
    {
        IPlatformController Create(SolveLix.Database.Contracts.IDatabasePlatformManager databasePlatformManager);
    }

    /// <summary>
    /// Combines a name and directory, the data-application API and resource handling, and adds a
    /// root namespace, its StandardProjects identity and Save.
    /// </summary>
    public interface IProjectExport : IRootExport, IExportContainer, IResourceExportContainer
    {
        string RootNamespace { get; }
        StandardProjects StandardProject { get; }
        void Save();
    }

    public interface IResourceExportContainer
    {
        void SetResources(Resources.IResources resources);
        void ClearResources();
    }

    public interface IRootExport
    {
        string Name { get; }
        string Dir { get; }
    }

    public interface ISolutionExport : IRootExport, IExportContainer
    {
        string NamespacePrefix { get; }
        string FilePath { get; }

        /// <summary>
        /// Projects are retrieved by their StandardProjects value, and Projects lists every project
        /// the solution holds.
        /// </summary>
        IProjectExport GetProject(StandardProjects project);
        IReadOnlyCollection<IProjectExport> Projects { get; }
        void Save();
    }

    public interface ITemplatePack
    {
        /// <summary>
        /// Create, alter and drop each take an untyped object plus a transformation context and
        /// return an ITransformation.
        /// </summary>
        ITransformation CreateTemplate(object obj, ITransformationContext context);
        ITransformation AlterTemplate(object obj, ITransformationContext context);
        ITransformation DropTemplate(object obj, ITransformationContext context);
    }

    public interface ITemplateService
    {
        bool IsTemplateExist { get; }
        /// <summary>
        /// The generic overload and the Type overload both select a pack for a given platform.
        /// </summary>
        ITemplatePack GetTemplatePack<T>(Transformation.IPlatform platform);
        ITemplatePack GetTemplatePack(Type type, Transformation.IPlatform platform);
        IEnumerable<Transformation.IPlatform> Platforms { get; }
    }

    public interface ITransformation
    {
        /// <summary>
        /// Returns the generated text as a single string.
        /// </summary>
        string TransformText();
    }
}
