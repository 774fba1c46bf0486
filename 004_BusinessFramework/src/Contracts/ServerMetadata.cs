using System;

namespace BusinessFramework.Contracts;

/// <summary>
/// What the server tells about itself on the check request.
/// </summary>
public sealed class ServerMetadata
{
	public Version Version { get; set; }

	public override string ToString() => Version?.ToString();
}
