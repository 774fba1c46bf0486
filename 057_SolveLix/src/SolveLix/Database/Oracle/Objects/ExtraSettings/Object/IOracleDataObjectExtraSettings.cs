/*
 * Contract for a table or view's kind-specific settings: its kind and a copy.
 */
using System;
using SolveLix.Database.Objects;

namespace SolveLix.Database.Oracle.Objects.ExtraSettings.Object
{
    public interface IOracleDataObjectExtraSettings
    {
        OracleDataObjectType Type { get; }
        IOracleDataObjectExtraSettings Clone();
    }
}
