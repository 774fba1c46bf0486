using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.DatatypeSystem.Contracts;
using Links = SolveLix.CodeCruiser.Data.Contracts.Expressions.Links;


namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public abstract class LinkContext
    {

        internal UniqueIndexType UniqueIndexType { get; }

        private Links.LinkPrefixes Prefixes { get;  }

        internal LinkContext(UniqueIndexType uniqueIndexType, Links.LinkPrefixes prefixes)
        {
            UniqueIndexType = uniqueIndexType;
            Prefixes = prefixes;
        }

        public string GetPrefix(Link.LinkType linkType)
        {
            // Maps the link type to the text written in front of the bracket.
            return Prefixes.Get(linkType);
        }

        /// <summary>
        /// Extracts the unique index from a link of the given type
        /// </summary>
        /// <param name="link">the link string</param>
        /// <param name="type">the type of link</param>
        private string ResolveLink(string link, Link.LinkType type)
        {    
            string prefixStr;
            if(!Is(link, type, out prefixStr))
            {
                return null;
            }

            return ResolveLinkInternal(link, prefixStr);
        }

        public (string uniqueIndex, Link.LinkType type) ResolveLink(string link)
        {
            // An empty or null link counts as no link at all; otherwise the text before the
            // opening bracket, with surrounding whitespace trimmed, picks the link type.
            var type = link == null || string.IsNullOrEmpty(link)
                ? Link.LinkType.None
                : Prefixes.Get(GetPrefixPart(link).Trim());

            if (type != Link.LinkType.None)
            {
                // The index is cut after the prefix part as written in the link, so whitespace
                // around the prefix is cut off with it.
                return (ResolveLinkInternal(link, GetPrefixPart(link)), type);
            }

            return (null, Link.LinkType.None);
        }


        public T ToItem<T>(string link, IEnumerable<T> items, Link.LinkType type) where T : IUniqueIndexedMember
        {
            var index = link == null ? null : ResolveLink(link, type);
            // Returns the default value when the link has another type, its index is empty or the
            // list is null; with several matching items only the first is returned.
            return !string.IsNullOrEmpty(index) && items != null
                ? items.FirstOrDefault(f => f.GetUniqueIndex(UniqueIndexType) == index)
                : default(T);
        }

        /// <summary>
        /// Determines whether a link is of the given type
        /// </summary>
        /// <param name="link">the link string</param>
        /// <param name="prefix">the link type</param>
        /// <param name="prefixStr">the prefix string</param>
        public bool Is(string link, Link.LinkType prefix, out string prefixStr)
        {
            prefixStr = GetPrefix(prefix);
            // The prefix match ignores case and only checks the start, so a prefix that begins
            // another prefix can match both.
            return link.StartsWith(prefixStr, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Serialises an object into a link string
        /// </summary>
        /// <param name="prefix">the prefix to use</param>
        /// <param name="uniqueIndex">the unique index of the item to link</param>
        public abstract string ToLink(Link.LinkType prefix, string uniqueIndex);


        protected abstract string GetPrefixPart(string link);

        protected abstract string ResolveLinkInternal(string link, string prefixStr);

    }

    public class LinkContextBrackets : LinkContext
    {
        internal LinkContextBrackets(UniqueIndexType uniqueIndexType,
            Links.LinkPrefixes prefixes) : base(uniqueIndexType, prefixes)
        {

        }

        protected override string GetPrefixPart(string link)
        {
            var index = link.IndexOf('[');
            if (index != -1)
            {
                return link.Substring(0, index);
            }

            return link;
        }

        public override string ToLink(Link.LinkType prefix, string uniqueIndex)
        {
            return GetPrefix(prefix) + $"[{uniqueIndex}]";
        }

        protected override string ResolveLinkInternal(string link, string prefixStr)
        {
            // Strips the prefix, the opening bracket and the trailing closing bracket, so for
            // prefix "Fn" the link "Fn[42]" (length 6) gives Substring(3, 2) = "42". It assumes
            // the link ends in one closing bracket and throws if it is shorter than the prefix
            // plus two characters.
            return link.Substring((prefixStr.Length + 1), link.Length - prefixStr.Length - 2);
        }

      
    }

    internal sealed class LinkContextJson : LinkContext
    {
        /// <summary>
        /// JSON links always use unique names as the index and round brackets in place of square
        /// ones.
        /// </summary>
        internal LinkContextJson() : base(UniqueIndexType.UniqueName, new Links.JsonLinkPrefixes("$"))
        {

        }

        protected override string GetPrefixPart(string link)
        {
            var index = link.IndexOf('(');
            if (index != -1)
            {
                return link.Substring(0, index);
            }

            return link;
        }

        public override string ToLink(Link.LinkType prefix, string uniqueIndex)
        {
            return GetPrefix(prefix) + $"({uniqueIndex})";
        }
        protected override string ResolveLinkInternal(string link, string prefixStr)
        {
            return link.Substring((prefixStr.Length + 1), link.Length - prefixStr.Length - 2);
        }
    }
}
