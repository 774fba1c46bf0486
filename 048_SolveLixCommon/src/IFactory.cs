namespace SolveLix.Common
{
    /// <summary>
    /// Creates a new T on each call; registered in DI where T needs run-time arguments or a fresh
    /// instance per use.
    /// </summary>
    public interface IFactory<out T>
    {
        T Create();
    }
}
