/*
 * Base for schema settings; subclasses supply Clone and can copy the name and description through
 * the protected copy constructor.
 */
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Objects;

[Serializable]
public abstract class DatabaseSchemaSettings : DatabaseObjectSettings, IDatabaseSchemaSettings
{
    protected DatabaseSchemaSettings() { }

    protected DatabaseSchemaSettings(DatabaseSchemaSettings origin) : base(origin) { }

    public abstract IDatabaseSchemaSettings Clone();
}
