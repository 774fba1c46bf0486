using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    /// <summary>
    /// Links that can be used in filters. (Wizard parameters or Model Properties)
    /// </summary>
    public sealed class TypedLinksManager
    {
        private readonly IReadOnlyCollection<TypedExpressionLink> _links;
        private readonly Dictionary<DataTypeHandle, TypedExpressionLink[] > _dict;

        /// <summary>
        /// The link collection is kept by reference and results are cached per data type, so
        /// changes to it after the first lookup do not show in cached answers.
        /// </summary>
        public TypedLinksManager(IDataTypeManager typesManager, IReadOnlyCollection<TypedExpressionLink> links)
        {
            TypesManager = typesManager;
            _links = links;
            _dict = new Dictionary<DataTypeHandle, TypedExpressionLink[]>();
        }

        private IDataTypeManager TypesManager { get; set; }

        /// <summary>
        /// Returns links which could be used for target data type.
        /// </summary>
        /// <param name="handle">Target Data Type</param>
        public TypedExpressionLink[] GetSupportedLinks(DataTypeHandle handle)
        {
            // The cache is a plain dictionary with no locking, so one instance should not be
            // shared across threads.
            if (!_dict.TryGetValue(handle, out var links))
            {
                // Links are sorted by filter value so callers always see a stable order.
                links = CalcSupportedLinks(handle).OrderBy(l => l.FilterValue).ToArray();
                _dict.Add(handle,links);
            }
            return links;
        }

        private IEnumerable<TypedExpressionLink> CalcSupportedLinks(DataTypeHandle handle)
        {
            // The true and false flags are passed to the type manager as they stand; each call
            // asks the link for its data type again.
            return _links.Where(link => TypesManager.IsAssignableFrom(handle, link.GetDataType(TypesManager), true, false));            
        }
    }
}
