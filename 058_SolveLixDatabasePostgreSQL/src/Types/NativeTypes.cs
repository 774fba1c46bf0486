/*
 * Lists the PostgreSQL column types the library knows. Every member but None carries a
 * SystemTypeName attribute with the name as PostgreSQL spells it, including multi-word names such
 * as "double precision". Member values are implicit and follow declaration order.
 */
namespace SolveLix.Database.PostgreSQL.Types
{
    /// <summary>
    /// PostgreSQL column types; each member carries the type name it is registered under.
    /// </summary>
    public enum NativeTypes
    {
        /// <summary>
        /// None is 0, the default of an unset value, and carries no name; DefaultToCodeConverter
        /// turns it into null through its default case.
        /// </summary>
        None = 0,
        [SystemTypeName("bigint")] BigInt,
        [SystemTypeName("bigserial")] BigSerial,
        [SystemTypeName("boolean")] Boolean,
        [SystemTypeName("bytea")] Bytea,
        [SystemTypeName("character")] Character,
        [SystemTypeName("character varying")] CharacterVarying,
        [SystemTypeName("date")] Date,
        [SystemTypeName("double precision")] DoublePrecision,
        [SystemTypeName("integer")] Integer,
        [SystemTypeName("interval")] Interval,
        [SystemTypeName("json")] Json,
        [SystemTypeName("jsonb")] Jsonb,
        [SystemTypeName("money")] Money,
        [SystemTypeName("numeric")] Numeric,
        [SystemTypeName("real")] Real,
        [SystemTypeName("smallint")] SmallInt,
        [SystemTypeName("smallserial")] SmallSerial,
        [SystemTypeName("serial")] Serial,
        [SystemTypeName("text")] Text,
        [SystemTypeName("time")] Time,
        [SystemTypeName("time with time zone")] TimeWithTimeZone,
        [SystemTypeName("timestamp")] Timestamp,
        [SystemTypeName("timestamp with time zone")] TimestampWithTimeZone,
        [SystemTypeName("uuid")] Uuid,
        [SystemTypeName("xml")] Xml,
        [SystemTypeName("cidr")] Cidr,
        [SystemTypeName("inet")] Inet,
        [SystemTypeName("macaddr")] Macaddr,
        [SystemTypeName("bit")] Bit,
        [SystemTypeName("bit varying")] BitVarying,
        /// <summary>
        /// Kept apart from Timestamp, though PostgreSQL treats both names as one type; adding
        /// members at the end leaves earlier values unchanged.
        /// </summary>
        [SystemTypeName("timestamp without time zone")] TimestampWithoutTimeZone
    }
}
