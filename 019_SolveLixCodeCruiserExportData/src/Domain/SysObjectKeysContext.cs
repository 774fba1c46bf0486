/*
 * Hands out sequential ids starting at startId. It also creates per-object field contexts that
 * draw their ids from this context's GetNextId and so share its sequence.
 */
using System;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.Domain
{
    public sealed class SysObjectKeysContext : KeysContext
    {
        public SysObjectKeysContext(int startId = 1) : base(startId)
        {
        }

        public IFieldKeysContext GetFieldKeyContext(int objectId)
        {
            // The method group binds to this instance, so every field context advances the shared
            // sequence rather than keeping a counter of its own.
            return new FieldKeysContext(objectId, GetNextId);
        }

        public sealed class FieldKeysContext : IFieldKeysContext
        {
            readonly Func<int> _nextIdFunc;

            internal FieldKeysContext(int objectId, Func<int> nextIdFunc)
            {
                _nextIdFunc = nextIdFunc;
                ObjectId = objectId;
            }

            public int GetNextId()
            {
                return _nextIdFunc();
            }

            /// <summary>
            /// Records only which object the fields belong to and plays no part in the ids handed
            /// out.
            /// </summary>
            public int ObjectId { get; private set; }
        }
    }
}
