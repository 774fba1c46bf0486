namespace BusinessFramework.Contracts.Interfaces;

/// <summary>
/// Trackable object interface, that support state of object - 
/// it should be New or Old(not New) and state of fields - modified or not.
/// </summary>
public interface ITrackable
{
	/// <summary>
	/// Check, is this object dirty(Modified).
	/// </summary>
	/// <returns>True if object new or modified, false if old and not modified</returns>
	bool IsDirty();

	/// <summary>
	/// Marks this object as old, saved in permanent storage.
	/// </summary>
	void MarkOld();

	/// <summary>
	/// Marks this object as new, that is not saved in permanent storage.
	/// </summary>
	void MarkNew();
}
