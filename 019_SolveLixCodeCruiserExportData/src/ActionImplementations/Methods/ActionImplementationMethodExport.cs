/*
 * Typed base for one generated method of an action implementation. It stores the method kind and a
 * clone of the signature, then reaches the export and the implementation through that signature:
 * Signature.Data is the export and its Data is the implementation. The explicit interface members
 * expose the same values through the non-generic IActionImplementationMethodExport.
 */
using System;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;
using SolveLix.CodeCruiser.Export.Data.Domain;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;

public abstract class ActionImplementationMethodExport<T, TExport>: IActionImplementationMethodExport where T: ActionImplementation
                                                                                          where TExport: ActionImplementationExport<T>
{
    /// <summary>
    /// Reads the implementation from the stored signature on every access, so it follows whatever
    /// signature is current.
    /// </summary>
    public T Implementation => Signature.Data.Data;

    protected ActionImplementationMethodExport(MethodSignature<TExport> signature, ActionImplementationMethodType type)
    {
        Type = type;
        // Stores the result of Clone rather than the instance the caller passed in.
        Signature = signature.Clone();
    }

    public ActionImplementationMethodType Type { get; private set; }

    public TExport Export => Signature.Data;

    public MethodSignature<TExport> Signature { get; private set; }

    public abstract Type CodeBehindTemplateType { get; }
    /// <summary>
    /// By default the custom-code template type is the interface itself; derived methods may
    /// override it.
    /// </summary>
    public virtual Type CustomCodeTemplateType => typeof(IActionImplementationMethodExport);
    IActionImplementationExport IActionImplementationMethodExport.Export => Export;

    ActionImplementation IActionImplementationMethodExport.Implementation => Implementation;

    MethodSignature IActionImplementationMethodExport.Signature => Signature;
}
