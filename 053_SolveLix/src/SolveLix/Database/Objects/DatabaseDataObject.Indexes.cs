namespace SolveLix.Database.Objects;

public abstract partial class DatabaseDataObject<TSettings, TField, TIndex>
{
    /// <summary>
    /// An index that already has a parent data object is rejected, so an index never belongs to
    /// two objects.
    /// </summary>
    private bool AddIndexPreviewFunc(TIndex index)
    {
        if (index.ParentDataObject != null)
            return false;

        index.ParentDataObject = this;

        return true;
    }
}
