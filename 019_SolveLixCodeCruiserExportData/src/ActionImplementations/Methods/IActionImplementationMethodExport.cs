/*
 * Defines the kinds of generated implementation method and the non-generic contract shared by all
 * of them.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;

public enum ActionImplementationMethodType
{
    /// <summary>
    /// Comes first, so it is the enum's default value. Switches over the type, such as the one in
    /// the client service export, reject it.
    /// </summary>
    None,
    Action,
    Clause,
    Message
}

public interface IActionImplementationMethodExport
{
    ActionImplementationMethodType Type { get; }

    IActionImplementationExport Export { get; }

    ActionImplementation Implementation { get; }

    MethodSignature Signature { get; }

    /// <summary>
    /// The template used for the generated code-behind of this method.
    /// </summary>
    System.Type CodeBehindTemplateType { get; }
    /// <summary>
    /// The template used for the custom code of this method.
    /// </summary>
    System.Type CustomCodeTemplateType { get; }
}
