namespace SolveLix.CodeCruiser.Export.Data.Contracts.Domain
{
    /// <summary>
    /// Hands out consecutive ids, the first being the start id.
    /// </summary>
    public abstract class KeysContext : IKeysContext
    {
        private int _nextId;

        protected KeysContext(int startId)
        {
            _nextId = startId;
        }

        public int GetNextId()
        {
            return _nextId++;
        }
    }
}
