/*
 * Collects declarations in the order they are added and allows filtering by link type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Link;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs
{
    public sealed class InputDeclarations : IEnumerable<InputDeclaration>
    {
        private readonly List<InputDeclaration> _declarations;

        public InputDeclarations()
        {
            _declarations = new List<InputDeclaration>();
        }

        public void Add(InputDeclaration value)
        {
            _declarations.Add(value);
        }

        /// <summary>
        /// Returns a new array for each call, so later calls to Add do not change a result already
        /// returned; an unmatched type gives an empty array.
        /// </summary>
        public IReadOnlyCollection<InputDeclaration> Get(LinkType type)
        {
            return _declarations.Where(d => d.Type == type).ToArray();
        }

        public IEnumerator<InputDeclaration> GetEnumerator()
        {
            return _declarations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
