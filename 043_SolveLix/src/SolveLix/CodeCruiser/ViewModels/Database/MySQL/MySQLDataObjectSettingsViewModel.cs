/*
 * Binds a MySQL table's or view's schema, name and type to a property editor, reading and writing
 * the model directly. The name setter screens out null or empty text before it touches the model.
 * The type combo takes its items from the shared MySQLImageValuePairs list.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MySQL.Objects;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using System.ComponentModel.DataAnnotations;
using Resources = SolveLix.CodeCruiser.ViewModels.Database.MySQL.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL
{
    public sealed class MySQLDataObjectSettingsViewModel : DatabaseDataObjectSettingsViewModel<MySQLDataObjectSettings>
    {
        public MySQLDataObjectSettingsViewModel(IDatabaseDataObjectSettings model)
            : base(model)
        {
        }

        /// <summary>
        /// SchemaName, ObjectName and Type all use Order 1, so Order does not set their relative
        /// position.
        /// </summary>
        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.SchemaName),
            Description =  nameof(Resources.SchemaNameDesc),
            Order = 1)]
        public string SchemaName
        {
            get { return base.Model.Schema; }
            set
            {
                base.Model.Schema = value;
                base.OnPropertyChanged(nameof(SchemaName));
            }
        }

        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.Name),
            Description =  nameof(Resources.NameDesc),
            Order = 1)]
        public string ObjectName
        {
            get { return base.Model.Name; }
            set
            {   
                // Null and empty names are passed to ThrowsValidationException before the model is
                // written; IsNullOrEmpty does not catch names made only of whitespace.
                if (string.IsNullOrEmpty(value))
                {
                    ThrowsValidationException("Name is empty");
                }
                base.Model.Name = value;
                base.OnPropertyChanged(nameof(ObjectName));
            }
        }

        /// <summary>
        /// The choices are Table and View, in that order, taken from the cached ObjectTypes array.
        /// </summary>
        [GUIComboBoxImageValuePair(ItemsSourceBinding = nameof(ObjectTypes))]
        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.Type),
            Description = nameof(Resources.TypeDesc),
            Order = 1)]
        public MySQLDataObjectType Type
        {
            get { return base.Model.Type; }
            set
            {
                base.Model.Type = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid; it serves only as the Type combo's items source.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ImageValuePair<MySQLDataObjectType>[] ObjectTypes
        {
            get { return MySQLImageValuePairs.Instance.ObjectTypes; }
        }
    }
}
