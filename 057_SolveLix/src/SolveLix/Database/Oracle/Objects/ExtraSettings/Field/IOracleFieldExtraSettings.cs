/*
 * Contract for a field's kind-specific settings: its OracleFieldType, a string per native type,
 * and a copy.
 */
using System;
using SolveLix.Database.Objects;
using SolveLix.Database.Oracle.Types;

namespace SolveLix.Database.Oracle.Objects.ExtraSettings.Field
{
    public interface IOracleFieldExtraSettings
    {
        OracleFieldType Type { get; }
        string GetCodeDefault(NativeTypes type);
        IOracleFieldExtraSettings Clone();
    }
}
