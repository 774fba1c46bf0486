/*
 * Wraps an action method export in a generic wrapper whose type argument is read from the export
 * at runtime. The code-behind and custom-code service templates hand these results to
 * Context.Transform.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices
{
    using Data.ActionImplementations.Methods;
    using Methods;
    using System;

    public static class ActionMethodExportExtensions
    {
        public static object ToCodeBehind(this IActionImplementationMethodExport data)
        {
            var dataType = data.CodeBehindTemplateType;
            var type = typeof(CodeBehindMethodExport<>);

            // MakeGenericType throws ArgumentException if dataType breaks the
            // IActionImplementationMethodExport constraint. For example,
            // IActionImplementationGetMessageMethodExport yields
            // CodeBehindMethodExport<IActionImplementationGetMessageMethodExport>.
            var genericType = type.MakeGenericType(dataType);
            return Activator.CreateInstance(genericType, data);
        }

        public static object ToWeb(this IActionImplementationMethodExport data)
        {
            var dataType = data.CodeBehindTemplateType;
            var type = typeof(WebMethodExport<>);

            var genericType = type.MakeGenericType(dataType);
            return Activator.CreateInstance(genericType, data);
        }

        public static object ToCustomCode(this IActionImplementationMethodExport data)
        {
            // Custom code reads its own template type, so this wrapper can close over a different
            // interface than the code-behind one.
            var dataType = data.CustomCodeTemplateType;
            var type = typeof(CustomCodeMethodExport<>);

            var genericType = type.MakeGenericType(dataType);
            return Activator.CreateInstance(genericType, data);
        }
    }
}
