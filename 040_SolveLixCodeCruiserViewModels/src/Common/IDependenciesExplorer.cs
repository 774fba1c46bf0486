/*
 * Declares a contract that raises property-change notifications and exposes two
 * ReferenceLinkViewModel sequences, Depends and References, together with a GoToCommand.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SolveLix.Services.Contracts.Commands;

namespace SolveLix.CodeCruiser.ViewModels.Common
{
    public interface IDependenciesExplorer : INotifyPropertyChanged
    {
        IEnumerable<ReferenceLinkViewModel> Depends { get; }
        IEnumerable<ReferenceLinkViewModel> References { get; }
        ICustomCommand GoToCommand { get; }
    }
}
