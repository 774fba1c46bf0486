/*
 * Wraps a relation and exposes its name and its child entity's name as strings.
 */
using SolveLix.CodeCruiser.Data.Relations;

namespace SolveLix.CodeCruiser.Export.Data.Domain.DataAccess
{
    public class ApiEntityRelation
    {
        public Relation Relation { get; set; }

        public string Name
        {
            // Gives an empty string rather than null when no relation is set.
            get { return Relation != null ? Relation.Name : string.Empty; }
        }
        public string ChildName
        {
            get
            {
                if (Relation == null)
                {
                    return string.Empty;
                }

                // A relation without a child entity also gives an empty ChildName.
                return Relation.ChildEntity != null ? Relation.ChildEntity.Name : string.Empty;
            }
        }
    }
}
