using SolveLix.Common.Collections;

namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseDataObjectIndex : IDatabaseDataObjectChild<IDatabaseDataObjectIndexSettings>
    {
        /// <summary>
        /// Listed fields belong to the parent object.
        /// </summary>
        IAdvList<IDatabaseField> Fields { get; }

        /// <summary>
        /// True for the index that serves as the parent object's key.
        /// </summary>
        bool IsObjectKey { get; }
    }
}
