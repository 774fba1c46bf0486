/*
 * Three sealed wrappers carry the same export object under distinct closed types. Templates typed
 * on CodeBehindMethodExport<...> or CustomCodeMethodExport<...> therefore accept one wrapper and
 * not the others.
 */
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices
{
    public sealed class WebMethodExport<T> : MethodExport<T> where T : IActionImplementationMethodExport
    {
        public WebMethodExport(T data) : base(data)
        {
        }
    }
    public sealed class CodeBehindMethodExport<T> : MethodExport<T> where T : IActionImplementationMethodExport
    {
        public CodeBehindMethodExport(T data) : base(data)
        {
        }
    }
    public sealed class CustomCodeMethodExport<T> : MethodExport<T> where T : IActionImplementationMethodExport
    {
        public CustomCodeMethodExport(T data) : base(data)
        {
        }
    }

    /// <summary>
    /// Data is set once in the constructor, and the private setter keeps it fixed afterwards.
    /// </summary>
    public abstract class MethodExport<T> where T : IActionImplementationMethodExport
    {
        protected MethodExport(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }
}
