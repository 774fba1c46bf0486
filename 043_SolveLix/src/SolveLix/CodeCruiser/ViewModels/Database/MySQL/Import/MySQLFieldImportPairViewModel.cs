/*
 * Chooses icon names for a MySQL field in an import pair from the field's settings type, so
 * identity and computed columns get their own images and every other type shows a plain column.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Database.MySQL.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import {
  /// <summary>
  /// ViewModel that handles field import pairs.
  /// </summary>
  internal sealed class MySQLFieldImportPairViewModel : MySQLImportPairViewModel<MySQLField> {
    #region Constructors

    public MySQLFieldImportPairViewModel(ImportPairViewModel parent, IImportPair pair) : base(parent, pair) { }

    #endregion
    #region Properties

    /// <summary>
    /// For example, a field whose Settings.Type is Identity yields column-identity, while any type
    /// not listed falls to the default column.
    /// </summary>
    protected override string GetImage(MySQLField obj) {
      switch(obj.Settings.Type) {
        case MySQLFieldType.Identity:
          return "column-identity";
        case MySQLFieldType.Computed:
          return "column-computed";
        default:
          return "column";
      }
    }

    /// <summary>
    /// Uses the same three-way split as GetImage but returns resource names, so a case added to one
    /// switch is not picked up by the other.
    /// </summary>
    protected override string GetImageResName(MySQLField obj) {
      switch(obj.Settings.Type) {
        case MySQLFieldType.Identity:
          return "ColumnIdentity";
        case MySQLFieldType.Computed:
          return "ColumnComputed";
        default:
          return "Column";
      }
    }

    #endregion
  }
}
