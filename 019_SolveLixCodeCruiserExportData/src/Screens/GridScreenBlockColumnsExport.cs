/*
 * Collects the columns chosen for a grid bound to an entity, together with the grid control's
 * variable name. Columns are appended in call order with a hidden flag, and every field of the
 * entity that was not added is reported as excluded.
 */
namespace SolveLix.CodeCruiser.Export.Data.Screens
{
    using System.Collections.Generic;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Contracts.Common;

    public sealed class GridScreenBlockColumnsExport
    {
        public GridScreenBlockColumnsExport(string gridControlVariableName, IEntity entity)
        {
            Entity = entity;
            GridControlVariableName = gridControlVariableName;
            Columns = new List<Column>();
        }

        public IEntity Entity { get; private set; }

        public List<Column> Columns { get; private set; }

        public string GridControlVariableName { get; private set; }

        public IEnumerable<IEntityField> AllColumns =>
            Entity.Fields;

        /// <summary>
        /// Set difference over Entity.Fields, so excluded fields come out in entity order with
        /// duplicates removed. Matching uses the fields' own equality.
        /// </summary>
        public IEnumerable<IEntityField> GetExcludedColumns()
        {
            return Entity.Fields.Except(Columns.Select(c => c.Field));
        }

        public void AddColumn(IEntityField field, bool hidden)
        {
            Columns.Add(new Column(field) { Hidden = hidden });
        }

        public sealed class Column
        {
            public Column(IEntityField field)
            {
                Field = field;
            }

            public IEntityField Field { get; private set; }

            public bool Hidden { get; set; }
        }
    }
}
