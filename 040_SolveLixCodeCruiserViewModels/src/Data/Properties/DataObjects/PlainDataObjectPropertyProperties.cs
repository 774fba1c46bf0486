/*
 * Exposes a plain data object property as grouped, editable settings: its name, value format, data
 * type, code default, file storage, validation rules and domain options. Most setters write
 * straight to the model and raise change notifications so the editor refreshes. The name and type
 * setters also keep the database mapping in step, and the type setter goes through the maintenance
 * service first. AfterViewModelInitialization must run before the name, type and validation
 * members are used. It caches the parent data object, creates the database field view model and
 * builds the three validation rule editors. A handler on the database field's type changes then
 * adjusts the required rule and the special data type.
 */
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Data.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects.Extra;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using DisplayResources = SolveLix.CodeCruiser.ViewModels.Properties.DisplayResources;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects
{
    /// <summary>
    /// The Display attributes on each member set the label, the description resource, the group and
    /// sometimes the order shown in the editor.
    /// </summary>
    public sealed class PlainDataObjectPropertyProperties : DataObjectPropertyProperties<PlainDataObjectProperty, PlainDataObjectPropertyViewModel>, IPlainDataObjectPropertyProperties
    {
        /// <summary>
        /// This is set in AfterViewModelInitialization. The Name setter and GetFilterLeftMembers
        /// read it.
        /// </summary>
        DataObjectViewModel _parentViewModel;

        [Display(ResourceType = typeof(DisplayResources), Name = "DataObjectPropertyName", Description = "DataObjectPropertyNameDesc", GroupName = "Basic", Order = 1)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // A property counts as the key column only when the parent uses a classic id and
                // the property is one of its key fields.
                bool bIsKeyColumn = _parentViewModel.Model.HasClassicId && _parentViewModel.Model.Key.Fields.Contains(Model);
                // The comparison is case-sensitive. A key column may therefore be set only to
                // exactly "Id", and any other name is rejected before anything changes.
                if (bIsKeyColumn && !value.Equals("Id", StringComparison.InvariantCulture))
                {
                    ThrowsValidationException("Can't change the column name of the primary key with one column.");
                }

                // Name still holds the old value here, because base.Name is assigned last. The
                // mapping follows a rename only if it matched the old name, so a custom column
                // name is kept. For example, renaming "Title" to "Caption" moves a "Title" mapping
                // to "Caption", but a "TITLE_COL" mapping stays as it is.
                if (Model.DatabaseMapping.Name == Name)
                {
                    Model.DatabaseMapping.Name = value;
                    OnPropertyChanged("DatabaseField");
                }
                base.Name = value;
            }
        }

        public override bool? IsRequiredField => RequiredValidationRule?.IsEnabled;
        public override bool? IsUniqueField => UniqueValidationRule?.IsEnabled;

        [GUITreeViewModelComboBox(ItemsSourceBinding = "ValueFormats", ClearSelectionButtonVisible = true, CanEditAsSystem = true)]
        [Display(ResourceType = typeof(DisplayResources), Name = "ValueFormat", Description = "ValueFormatDesc", GroupName = "Basic")]
        public TreeItemKey ValueFormat
        {
            get
            {
                // An explicit format wins. Without one, the editor shows the key of the format
                // derived from the module.
                return Model.Formatting?.GetTreeKey() ?? Model.GetFormat(Module.Model).GetTreeKey();
            }
            set
            {
                var valueFormat = this.ResolveValueFormat(value);
                // If the resolved format is unchanged, the setter returns early and raises no
                // notification.
                if (Model.Formatting == valueFormat)
                {
                    return;
                }

                Model.Formatting = valueFormat;
                OnPropertyChanged(nameof(ValueFormat));
            }
        }

        [GUIComplexProperty(IsExpanded = true)]
        [Display(ResourceType = typeof(DisplayResources), Name = "DatabaseMapping", Description = "DatabaseMappingDesc", GroupName = "Database", Order = 6)]
        public IDatabaseFieldViewModel DatabaseField { get; private set; }

        [GUIComboBoxDataTypes(ItemsSourceBinding = "Types")]
        [Display(ResourceType = typeof(DisplayResources), Name = "Type", Description = "TypeDesc", GroupName = "Basic", Order = 5)]
        public DataTypeHandle Type
        {
            get
            {
                return Model.GetDataType(TypesManager);
            }
            set
            {
                // An empty handle is rejected before any model or maintenance work happens.
                if (value.IsEmpty)
                {
                    throw new ValidationException("Can't be empty");
                }

                // The maintenance service must accept the change for the parent data object first.
                // If it refuses, nothing is written.
                if (!MaintenanceService.ChangeTypeDataObjectProperty(ViewModel.GetParent<DataObjectViewModel>().Model, Model, value))
                {
                    throw new ValidationException("Can't change due maintenice problem");
                }

                DataTypeDescriptor newDescriptor = TypesManager.GetDataTypeDescriptor(value);
                // File links and enums are special types. The model records the special type, and
                // the database column stores that type's base type.
                if (newDescriptor.Type.Guid == DataTypeGuids.FileLink || newDescriptor.Type.IsEnum())
                {
                    Model.SpecialDataType = newDescriptor.Type.Guid;
                    if (!newDescriptor.Type.BaseDataTypeKey.HasValue)
                    {
                        throw new Exception("Special type " + newDescriptor.DisplayName + " doesn't have base type");
                    }

                    // The base handle keeps the collection and nullable flags of the chosen type.
                    DatabaseField.DataType = TypesManager.GetHandle(newDescriptor.Type.BaseDataTypeKey.Value, value.IsCollection, value.IsNullable);
                }
                else
                {
                    // For ordinary types, the first database field's type is compared with the new
                    // handle. A special type is recorded only when they differ. If they match, any
                    // earlier special type is cleared.
                    var databaseType = Model.GetDataTypeFromDatabaseFields()[0];
                    bool needChangeBaseType = !databaseType.Equals(newDescriptor.Handle);
                    Model.SpecialDataType = needChangeBaseType ? newDescriptor.Type.Guid : null;
                    DatabaseField.DataType = value;
                }

                OnPropertiesChanged(nameof(Type), nameof(DataTypeDescriptor));
            }
        }

        [GUITextBox]
        [Display(ResourceType = typeof(DisplayResources), Name = "CodeDefault", Description = "CodeDefaultDesc", GroupName = "Basic")]
        public string CodeDefault
        {
            get
            {
                return Model.CodeDefault;
            }
            set
            {
                Model.CodeDefault = value;
                OnPropertyChanged(nameof(CodeDefault));
            }
        }

        [GUITreeViewModelComboBox(IsEnabledBinding = "IsFileLink", ItemsSourceBinding = "FileStorages")]
        [Display(ResourceType = typeof(DisplayResources), Name = "FileStorage", Description = "FileStorageDesc", GroupName = "FileStorageGroup", Order = 20)]
        public TreeItemKey FileStorage
        {
            get
            {
                // This passes withoutDefault: true, so the key comes from the property's own
                // storage setting.
                return GetFileStorageKey(Model.FileStorage, withoutDefault: true);
            }
            set
            {
                Model.FileStorage = ResolveFileStorage(value);
                OnPropertyChanged(nameof(FileStorage));
                // IsFileLinkFileSystem depends on Model.FileStorage, so it is notified too. This
                // lets the postfix box enable or disable.
                OnPropertyChanged(nameof(IsFileLinkFileSystem));
            }
        }

        [GUITextBox(IsEnabledBinding = "IsFileLinkFileSystem")]
        [Display(ResourceType = typeof(DisplayResources), Name = "FileStorageDirectoryPostfix", Description = "FileStorageDirectoryPostfixDesc", GroupName = "FileStorageGroup", Order = 21)]
        public string FileStorageDirectoryPostfix
        {
            get
            {
                return Model.FileStorageDirectoryPostfix;
            }
            set
            {
                // The postfix is validated before it is stored, so an invalid expression never
                // reaches the model.
                ValidateExpression(value);
                Model.FileStorageDirectoryPostfix = value;
                OnPropertyChanged(nameof(FileStorageDirectoryPostfix));
            }
        }

        [Browsable(false)]
        public bool IsFileLink
        {
            get
            {
                return Model.IsFileLink();
            }
        }

        [Browsable(false)]
        public bool IsFileLinkFileSystem
        {
            get
            {
                // Properties that are not file links never count as file-system links.
                if (!Model.IsFileLink())
                {
                    return false;
                }

                // Any explicitly chosen storage makes this true, without checking its type.
                if (Model.FileStorage != null)
                {
                    return true;
                }

                // With no explicit storage, it is true only when the module's default storage
                // exists and is of the FileSystem type.
                return Module.Model.DefaultFileStorage != null
                    && Module.Model.DefaultFileStorage.Type == FileStorageType.FileSystem;
            }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "IsRequired", Description = "IsRequiredDesc", GroupName = "Validation")]
        public PropertyValidationRuleProperties<PropertyValidationRule> RequiredValidationRule { get; private set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "IsUnique", Description = "IsUniqueDesc", GroupName = "Validation")]
        public PropertyValidationRuleProperties<PropertyValidationRule> UniqueValidationRule { get; private set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "RegexValidation", Description = "RegexValidationDesc", GroupName = "Validation")]
        public PropertyRegexValidationRuleProperties RegexValidationRule { get; private set; }

        [GUITreeViewModelComboBox(ItemsSourceBinding = "DomainFieldGroups")]
        [Display(ResourceType = typeof(DisplayResources), Name = "DomainFieldGroup", Description = "DomainFieldGroupDesc", GroupName = "Domain")]
        public TreeItemKey DomainGroup
        {
            get
            {
                return Model.DomainGroup.GetTreeKey();
            }
            set
            {
                var ruleProperty = ResolveDomainFieldGroup(value);
                if (Model.DomainGroup == ruleProperty)
                {
                    return;
                }

                Model.DomainGroup = ruleProperty;
                OnPropertyChanged(nameof(DomainGroup));
            }
        }

        [EnumTupleGUIComboBox(ItemsSourceBinding = "DomainTypes")]
        [Display(ResourceType = typeof(DisplayResources), Name = "DomainFieldType", Description = "DomainFieldTypeDesc", GroupName = "Domain")]
        public DomainFieldType DomainType
        {
            get
            {
                return Model.DomainType;
            }
            set
            {
                // Setting the same domain type again changes nothing and raises no notification.
                if (Model.DomainType == value)
                {
                    return;
                }
                Model.DomainType = value;
                OnPropertyChanged(nameof(DomainType));
            }
        }

        [Browsable(false)]
        public IEnumerable<DataTypeDescriptor> Types
        {
            get
            {
                // The list depends on the database field settings and the current special type.
                // The type-change handler raises a notification for this list after either one
                // changes.
                return this.TypesCollectionManager.GetPlainDataObjectPropertyDataTypes(DatabaseField.Settings, Model.SpecialDataType);
            }
        }
        [Browsable(false)]
        public List<Tuple<string, DomainFieldType>> DomainTypes
        {
            get
            {
                return EnumComboBoxHelper.DomainFieldTypes;
            }
        }

        private void ValidateExpression(string expression)
        {
            // Null or empty input passes without validation.
            if (string.IsNullOrEmpty(expression))
            {
                return;
            }
            var parentViewModel = ViewModel.GetParent<DataObjectViewModel>();
            // The text is checked as a string-concatenation expression against the parent data
            // object and the global contexts.
            var validationResult = ViewModel.ExpressionProcessor.ValidateExpression(expression, parentViewModel.Model, GetGlobalContexts(), TypesManager, ExpressionType.StringConcatenation);
            if (!validationResult.IsSuccess)
            {
                // All validation messages are joined with CRLF into one validation error.
                ThrowsValidationException(string.Join("\r\n", validationResult.Messages));
            }
        }

        private void DatabaseField_DataTypeChanged(object sender, DatabaseFieldTypeChangedEventArgs e)
        {
            // The required rule follows nullability only when nullability actually changes. A
            // column that becomes non-nullable turns the rule on, and one that becomes nullable
            // turns it off.
            if (e.IsNullableOld != e.IsNullableNew)
            {
                RequiredValidationRule.IsEnabled = !e.IsNullableNew;
            }

            var specialTypeKey = Model.SpecialDataType;
            if (specialTypeKey != null)
            {
                var key = specialTypeKey.GetValueOrDefault();
                var dataType = TypesManager.GetDataTypeDescriptor(TypesManager.GetHandle(key, false, false));

                // A special type survives only if its base type equals the new column type or the
                // storage is marked compatible. Otherwise it is cleared, and the property falls
                // back to the plain database type.
                if (dataType.Type.BaseDataTypeKey != e.New.Guid && !DomainDataTypeStorageCompatibility.IsCompatibleStorage(key, e.New.Guid))
                {
                    Model.SpecialDataType = null;
                }
            }

            // Type and the list of offered types both derive from the database field, so the
            // editor is told to re-read them.
            OnPropertiesChanged(nameof(Types), nameof(Type), nameof(DataTypeDescriptor));
        }

        protected override void AfterViewModelInitialization()
        {
            // The parent is cached first, because the Name setter and the rule member filter read
            // it.
            _parentViewModel = ViewModel.GetParent<DataObjectViewModel>();

            DatabaseField = Solution.DatabaseViewModelManager.Create(Model.DatabaseMapping);
            // The subscription ties database type changes to the required rule and to the special
            // data type kept in the model.
            DatabaseField.DataTypeChanged += DatabaseField_DataTypeChanged;
            
            // The default messages for the three rules come from the common resources of the
            // enclosing module.
            var commonResources = ViewModel.GetParent<ModuleViewModel>().Model.CommonResources;
            
            RequiredValidationRule = new
                PropertyValidationRuleProperties<PropertyValidationRule>(Model.RequiredValidationRule, TypesManager, GetFilterLeftMembers, commonResources.DefaultRequiredValidationMessage);
            
            UniqueValidationRule = new
                PropertyValidationRuleProperties<PropertyValidationRule>(Model.UniqueValidationRule, TypesManager, GetFilterLeftMembers, commonResources.DefaultUniqueValidationMessage);
            
            RegexValidationRule = new
                PropertyRegexValidationRuleProperties(Model.RegexValidationRule, TypesManager, GetFilterLeftMembers, commonResources.DefaultRegExValidationMessage);

            // The base initialization runs last, after this type's members exist.
            base.AfterViewModelInitialization();
        }
        private IReadOnlyCollection<ExpressionLink> GetFilterLeftMembers()
        {
            // This is passed to the rules as a delegate, so each call takes a fresh snapshot of
            // the parent's property member links.
            return _parentViewModel.Model.GetPropertyMemberLinks().ToArray();
        }
    }
}
