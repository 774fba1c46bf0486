using System;
using System.Windows.Media;
using SolveLix.Versions.Contracts;

namespace SolveLix.Services.Contracts
{
    /// <summary>
    /// A published component of the product with its latest version.
    /// </summary>
    public interface IProductComponent
    {
        ProductComponentType Type { get; }

        string Name { get; }

        IProductComponentVersion Version { get; }

        Uri Changelog { get; }

        ImageSource Image { get; }

        string Details { get; }
    }
}
