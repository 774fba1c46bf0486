/*
 * Pairs an entity field with a sort direction and converts it to and from a short text form: the
 * name alone for ascending, the name plus ":DESC" for descending, and nothing when there is no
 * sorting.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.Common.Data;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    [Serializable]
    public class SortingEntityField : ISortingItem
    {
        public Sorting Sorting { get; set; }
        public IEntityField? Field { get; set; }

        /// <summary>
        /// Sorting.None yields null so that callers can drop the entry; any other enum value
        /// outside the three cases throws.
        /// </summary>
        internal static string? GetSerializedField(SortingEntityField? field)
        {
            return field!.Sorting switch {
                Sorting.None => null,
                Sorting.Asc => field.Field!.Name,
                Sorting.Desc => field.Field!.Name + ":" + "DESC",
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// For example, "Price : desc" splits into "Price " and " desc", is trimmed and upper-cased
        /// to DESC, then Price is looked up among the entity's fields. With no direction the order
        /// is ascending, and a trailing colon is dropped. A third part or an unknown direction
        /// throws, while blank input or an unknown field name gives null. Names match
        /// case-sensitively.
        /// </summary>
        internal static SortingEntityField? GetSerializedField(string? value, IEntity? entity)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;

            string[]? parts = value!.Split(new[] {
                ':'
            }, StringSplitOptions.RemoveEmptyEntries);

            Sorting sorting = parts!.Length switch {
                1 => Sorting.Asc,
                2 => parts[1]!.Trim()!.ToUpperInvariant() switch {
                    "ASC" => Sorting.Asc,
                    "DESC" => Sorting.Desc,
                    _ => throw new ArgumentOutOfRangeException()
                },
                _ => throw new ArgumentOutOfRangeException()
            };
            string fieldName = parts[0]!.Trim()!;
            IEntityField? field = entity!.Fields.FirstOrDefault(f => f!.Name == fieldName);

            if (field is null)
                return null;

            return new SortingEntityField {
                Field = field,
                Sorting = sorting
            };
        }
    }
}
