namespace BusinessFramework.Client.Contracts.DataObjects.Interfaces
{
    /// <summary>
    /// Maps both ways between a constant and its internal value; the two Resolve overloads should
    /// be inverses.
    /// </summary>
    public interface IConstantResolver<T, TResolveValue>
    {
        /// <summary>
        /// Получить константу
        /// </summary>
        /// <param name="value">Внутреннее значение</param>
        /// <returns></returns>
        T Resolve(TResolveValue value);

        /// <summary>
        /// Получить внутреннее значение
        /// </summary>
        /// <param name="constant">Константа</param>
        /// <returns></returns>
        TResolveValue Resolve(T constant);
    }
}
