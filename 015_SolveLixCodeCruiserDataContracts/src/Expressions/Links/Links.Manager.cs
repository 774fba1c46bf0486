/*
 * Finds which typed links fit a given data type and caches each answer by type handle.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
	public sealed class TypedLinksManager
	{
		private readonly IReadOnlyCollection<TypedExpressionLink> _links;
		private readonly Dictionary<DataTypeHandle, TypedExpressionLink[]> _dict;

		public TypedLinksManager(IDataTypeManager typesManager, IReadOnlyCollection<TypedExpressionLink> links)
		{
			TypesManager = typesManager;
			_links = links;
			_dict = new Dictionary<DataTypeHandle, TypedExpressionLink[]>();
		}

		private IDataTypeManager TypesManager { get; set; }

		/// <summary>
		/// The first call for a handle computes the result and stores it. Every later call returns
		/// that same array and does not recompute it, so later changes to the links collection are
		/// not picked up for handles already cached.
		/// </summary>
		public TypedExpressionLink[] GetSupportedLinks(DataTypeHandle handle)
		{
			if (!_dict.TryGetValue(handle, out TypedExpressionLink[] res))
			{
				// Sorting by FilterValue gives callers a stable, alphabetical order of links.
				res = CalcSupportedLinks(handle).OrderBy(l => l.FilterValue).ToArray();
				_dict.Add(handle, res);
			}

			return res;
		}

		/// <summary>
		/// A link is kept when IsAssignableFrom reports the handle as assignable from the link's
		/// own data type.
		/// </summary>
		private IEnumerable<TypedExpressionLink> CalcSupportedLinks(DataTypeHandle handle) =>
			_links.Where(link => TypesManager.IsAssignableFrom(handle, link.GetDataType(TypesManager), true, false));
	}
}
