using System.Collections.Generic;

namespace SolveLix.Services.Contracts
{
    /// <summary>
    /// Reads the published product components and their versions.
    /// </summary>
    public interface IVersionService
    {
        IEnumerable<IProductComponent> GetComponents();
    }
}
