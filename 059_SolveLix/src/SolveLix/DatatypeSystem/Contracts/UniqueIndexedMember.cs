/*
 * Pairs a member with a name prefix and an extra state value. Its unique name is the prefix
 * followed by the member's own unique name, while its unique index passes through unchanged.
 */
using System;

namespace SolveLix.DatatypeSystem.Contracts
{
    public readonly struct UniqueIndexedMember<T, TState> : IUniqueIndexedMember where T : class, IUniqueIndexedMember
    {
        public UniqueIndexedMember(string namePrefix, T member, TState state)
        {
            NamePrefix = namePrefix;
            Member = member;
            State = state;
        }

        private string NamePrefix { get; }
        public T Member { get; }
        public TState State { get; }

        /// <summary>
        /// With prefix 'p.' and a member whose unique name is 'x', UniqueName gives 'p.x'; a null
        /// prefix concatenates as empty. Any other enum value throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetUniqueIndex(UniqueIndexType type)
        {
            return type switch
            {
                UniqueIndexType.UniqueIndx => Member.GetUniqueIndex(type),
                UniqueIndexType.UniqueName => NamePrefix + Member.GetUniqueIndex(type),
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
        }
    }

    public static class UniqueIndexedMemberExtensions
    {
        public static UniqueIndexedMember<T, TState> UniqueWithPrefix<T, TState>(this T member, string prefix, TState state) where T : class, IUniqueIndexedMember
        {
            return new UniqueIndexedMember<T, TState>(prefix, member, state);
        }

    }
}
