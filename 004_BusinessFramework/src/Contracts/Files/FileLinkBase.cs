using System;
using System.Text.Json.Serialization;

using BusinessFramework.Contracts.DataObjects;

namespace BusinessFramework.Contracts.Files;

/// <summary>
/// Represent link to file stored on server. Server provides file using <see cref="UploadLink"/>
/// </summary>
[Serializable]
public abstract class FileLinkBase : IClassicDataObject<int>
{
	/// <inheritdoc/>
	public int Id { get; set; }

	/// <summary>
	/// File name with extension
	/// </summary>
	public string FileName { get; set; }
	/// <summary>
	/// File length in bytes
	/// </summary>
	public long Length { get; set; }
	/// <summary>
	/// File creation date on the server
	/// </summary>
	public DateTimeOffset CreateDate { get; set; }

	// ReSharper disable once ConvertToAutoPropertyWhenPossible
	[JsonIgnore]
	public DateTime CreateDateNoOffset
	{
		// Always reads back as UTC, whatever the offset stored in CreateDate.
		get => CreateDate.UtcDateTime;
		set
		{
			// Unspecified kind is treated as UTC; Local and Utc values keep their own offset, so a
			// Local value reads back converted to UTC.
			CreateDate = value.Kind == DateTimeKind.Unspecified ? new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Utc), TimeSpan.Zero) : new DateTimeOffset(value);
		}
	}
	/// <summary>
	/// Link to donwload this file from server.
	/// </summary>
	public string UploadLink { get; set; }

	public int GetKey() => Id;
	/// <summary>
	/// The untyped key is the same Id, boxed.
	/// </summary>
	object IHasKey.GetKey() => GetKey();
	public object GetId() => Id;
}
