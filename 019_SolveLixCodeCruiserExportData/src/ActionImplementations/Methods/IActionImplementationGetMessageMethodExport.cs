/*
 * Extends a method export with message details: whether the message has placeholders and which
 * resource holds its text.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;

public interface IActionImplementationGetMessageMethodExport: IActionImplementationMethodExport
{
    bool HasPlaceHolders
    {
        get;
    }

    string GetMessageResourceName(ITransformationContext context);
}
