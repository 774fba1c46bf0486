/*
 * Named streams that can be listed, opened, generated, removed and name-checked, plus an Editable
 * flag.
 */
using System.Collections.Generic;
using System.IO;

namespace BusinessFramework.Contracts.Utils.Resources;

public interface INamedStreamExtractor
{
	bool Editable { get; }
	IEnumerable<string> Names { get; }
	Stream GenerateStream(string name);
	void Remove(string name);
	bool CheckNewName(string name);
	Stream GetStream(string name);
}
