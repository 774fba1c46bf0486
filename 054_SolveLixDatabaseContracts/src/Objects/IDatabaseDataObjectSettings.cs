/*
 * Data object settings that resolve the object's database identity, clone themselves, and create
 * settings for new fields, indexes and relations.
 */
namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseDataObjectSettings : IDatabaseObjectSettings
    {
        bool AllowRelations { get; }

        IDbObject GetDbObject();

        IDatabaseDataObjectSettings Clone();

        IDatabaseFieldSettings CreateField();

        IDatabaseDataObjectIndexSettings CreateIndex();
        IDatabaseDataObjectRelationSettings CreateRelation();
    }
}
