using BusinessFramework.Contracts.Interfaces;

namespace BusinessFramework.Client.Common.DomainModel
{
	public abstract partial class ObjectCollectionManager<T, TKey>
	{
		/// <summary>
		/// Marks an object the server has just stored as unchanged.
		/// </summary>
		private static void MarkOld(T obj)
		{
			(obj as ITrackable)?.MarkOld();
		}
	}
}
