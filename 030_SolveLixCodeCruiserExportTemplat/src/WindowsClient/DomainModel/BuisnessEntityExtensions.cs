/*
 * Maps a member's data type to its business entity type: a DateTime handle becomes a
 * DateTimeOffset handle, and any other type is returned unchanged.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel
{
    public static class BuisnessEntityExtensions
    {
        public static DataTypeHandle ToBuisnessDataType(this ITypedMember member, IExportDataTypeManager manager)
        {
            var handel = member.GetDataType(manager.Manager);

            // The collection and nullable flags carry over, so a nullable DateTime list becomes a
            // nullable DateTimeOffset list.
            if (handel.Guid == DataTypeGuids.DateTime)
                return manager.Manager.GetHandle(DataTypeGuids.DateTimeOffset, handel.IsCollection, handel.IsNullable);

            return handel;
        }
    }
}
