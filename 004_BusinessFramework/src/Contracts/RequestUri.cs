using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BusinessFramework.Contracts;

/// <summary>
/// A query-string parameter of a request; the value is written in its invariant text form.
/// </summary>
public sealed class RequestParameter(string name, object value)
{
	public string Name { get; } = name;
	public object Value { get; } = value;
}

/// <summary>
/// Builds a request address: path parts are appended with '/', parameters go into the query string.
/// </summary>
public sealed class RequestUri(string baseUri)
{
	private readonly List<string> _parts = new List<string>();
	private readonly List<RequestParameter> _parameters = new List<RequestParameter>();

	public RequestUri AddPart(string part)
	{
		_parts.Add(part);
		return this;
	}

	public RequestUri AddParts(params string[] parts)
	{
		if (parts != null)
			_parts.AddRange(parts);
		return this;
	}

	public RequestUri AddParameter(string name, object value)
	{
		_parameters.Add(new RequestParameter(name, value));
		return this;
	}

	public RequestUri AddParameters(params RequestParameter[] parameters)
	{
		if (parameters != null)
			_parameters.AddRange(parameters);
		return this;
	}

	public override string ToString()
	{
		var sb = new StringBuilder(baseUri.TrimEnd('/'));
		foreach (var part in _parts.Where(p => !string.IsNullOrEmpty(p)))
		{
			sb.Append('/').Append(Uri.EscapeDataString(part.Trim('/')));
		}
		var separator = '?';
		foreach (var parameter in _parameters)
		{
			sb.Append(separator).Append(Uri.EscapeDataString(parameter.Name)).Append('=')
				.Append(Uri.EscapeDataString(Convert.ToString(parameter.Value, CultureInfo.InvariantCulture) ?? string.Empty));
			separator = '&';
		}
		return sb.ToString();
	}
}
