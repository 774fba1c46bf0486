namespace BusinessFramework.Contracts.Interfaces;

/// <summary>
/// Trackable object an interface, that support state of object and it fields
/// </summary>
public interface ITrackableObject : ITrackable
{
	/// <summary>
	/// Checks, is object new(not saved in permanent storage).
	/// </summary>
	/// <returns>True if object is new, false if it is saved in permanent storage.</returns>
	bool IsNew();

	/// <summary>
	/// Mark object as dirty(modified).
	/// </summary>
	void MarkDirty();
}
