/*
 * Carries one column row from a query; the load manager turns it into a field or skips it.
 */
namespace SolveLix.Database.PostgreSQL {

  public sealed class DataObjectFieldRecord {

    public int ObjectId {
      get;
      set;
    }

    public int ColumnId {
      get;
      set;
    }

    public string Name {
      get;
      set;
    }

    public string DataType {
      get;
      set;
    }

    public string ColumnType {
      get;
      set;
    }

    /// <summary>
    /// Unsigned here; the loader treats any value above int.MaxValue as length 0.
    /// </summary>
    public ulong Length {
      get;
      set;
    }

    public byte Precision {
      get;
      set;
    }

    public sbyte Scale {
      get;
      set;
    }

    public string? Collation {
      get;
      set;
    }

    public bool IsNullable {
      get;
      set;
    }

    /// <summary>
    /// Checked before IsComputed when the loader chooses the field type, so a row with both flags
    /// becomes an identity field.
    /// </summary>
    public bool IsIdentity {
      get;
      set;
    }

    public bool IsComputed {
      get;
      set;
    }

    public bool IsRowguid {
      get;
      set;
    }

    /// <summary>
    /// A boxed value that the loader converts to int; a failed conversion is ignored.
    /// </summary>
    public object? IdentitySeed {
      get;
      set;
    }

    public object? IdentityIncrement {
      get;
      set;
    }

    public string? ComputedBody {
      get;
      set;
    }

    public string? DefaultValue {
      get;
      set;
    }

  }

}
