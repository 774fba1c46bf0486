using System;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.Database.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Domain
{
    public abstract partial class SysObjectExport<T>
    {
        /// <summary>
        /// The export is named after the object's code name; an object without a database object
        /// gets the empty one, so its names read as null.
        /// </summary>
        protected SysObjectExport(T data, int objectId, IDbObject dbObject, ISysObjectExport parent)
            : base(data.CodeName)
        {
            Data = data;
            ObjectId = objectId;
            DbObject = dbObject ?? Database.Contracts.DbObject.Empty;
            Parent = parent;
            Security = SecurityObjectExport.Create(data);
        }

        public string CodeName => Data.CodeName;
        public string DisplayName => Data.DisplayName;
        public string Description => Data.Description;
        public Guid Guid => Data.Guid;
        public bool IsSystem => Data.IsSystem;

        /// <summary>
        /// Code names that clash with a top-level BCL type get a "Value" suffix, e.g. TimeZone
        /// becomes TimeZoneValue.
        /// </summary>
        public string ClassName => TopLevelBclTypeNameConflicts.Contains(CodeName) ? CodeName + "Value" : CodeName;
    }
}
