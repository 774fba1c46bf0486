/*
 * Read-only view of the journal's recorded exceptions, with one entry selected for its details;
 * only an OK button is offered.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Services.ExceptionJournal;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// The exceptions that the journal recorded in this session (File menu, ShowLastExceptions),
    /// the latest one selected.
    /// </summary>
    public sealed class ExceptionJournalDialogViewModel : StandardDialogContentViewModel
    {
        private IExceptionJournalData _selectedEntry;

        public ExceptionJournalDialogViewModel(IDialogCommands commands, ExceptionJournalService journal)
            : base(commands, DialogButtons.Ok)
        {
            // Entries is taken once here and never reassigned.
            Entries = journal.Data;
            // The last entry in the list starts selected, or null when the journal is empty.
            _selectedEntry = Entries.LastOrDefault();
        }

        public override string Header => "Last exceptions";

        public IReadOnlyList<IExceptionJournalData> Entries { get; }

        public IExceptionJournalData SelectedEntry
        {
            get => _selectedEntry;
            set
            {
                _selectedEntry = value;
                OnPropertyChanged(nameof(SelectedEntry));
            }
        }
    }
}
