/*
 * Relation between a settable parent data object and child data object. Its field pairs are added
 * one parent field and one child field at a time through AddField.
 */
using System.Collections.Generic;

namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseDataObjectRelation : IDatabaseObject<IDatabaseDataObjectRelationSettings>
    {
        IDatabaseDataObject Parent { get; set; }
        IDatabaseDataObject Child { get; set; }

        IEnumerable<IDatabaseDataObjectRelationField> Fields { get; }

        void AddField(IDatabaseField parentField, IDatabaseField childField);
    }
}
