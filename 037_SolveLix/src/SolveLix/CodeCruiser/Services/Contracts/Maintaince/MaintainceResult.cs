/*
 * Collects maintenance outcomes keyed by tree path, keeping one entry per path with its result
 * types merged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Common;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.Services.Contracts.Maintaince
{
	public class CleapUpResult
	{
	}

	public class MaintainceResult
	{
		public MaintainceResult(TreeItemPath path, MaintainceResultType type)
		{
			Path = path;
			Type = type;
		}

		public TreeItemPath Path { get; private set; }
		/// <summary>
		/// Settable so MaintainceResults can merge further flags into an existing entry.
		/// </summary>
		public MaintainceResultType Type { get; set; }
	}

	public sealed class MaintainceResults : IEnumerable<MaintainceResult>
	{
		private readonly List<MaintainceResult> _list;

		public MaintainceResults()
		{
			_list = new List<MaintainceResult>();
		}

		public int Count => _list.Count;

		/// <summary>
		/// A repeated path adds no second entry; its type is OR-ed into the existing one, e.g. the
		/// same path added with A and then B leaves one entry with A|B. Lookup is a linear scan
		/// using TreeItemPath's == operator.
		/// </summary>
		public void Add(TreeItemPath path, MaintainceResultType type)
		{
			var result = _list.FirstOrDefault(r => r.Path == path);
			if (result == null)
				_list.Add(result = new MaintainceResult(path, type));
			else
				result.Type |= type;
		}

		public IEnumerator<MaintainceResult> GetEnumerator()
		{
			return (_list != null ? _list.GetEnumerator() : new List<MaintainceResult>().GetEnumerator());
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
