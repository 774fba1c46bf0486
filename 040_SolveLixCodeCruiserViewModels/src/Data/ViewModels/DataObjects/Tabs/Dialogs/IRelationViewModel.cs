/*
 * Internal contract for validating a relation that returns its messages through an out log list.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Dialogs
{
    internal interface IRelationViewModel
    {
        bool Validate(out IList<string> log);
    }
}
