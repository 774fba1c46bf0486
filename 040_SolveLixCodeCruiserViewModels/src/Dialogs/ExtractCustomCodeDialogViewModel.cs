/*
 * Runs a custom code export on a background task and exposes its progress to the dialog. Start
 * sets the running flags, calls ICustomCodeService.Export through Task.Factory.StartNew and logs
 * through the shared NotifedTrace. It awaits the boolean result and then unlocks the Close button.
 * Any exception from Export is caught inside the task, written to the trace and turned into false,
 * so the await gets a result rather than an exception. Because CanPress answers IsEnabledClose for
 * every command, Close stays unavailable until the task finishes.
 */
using System;
using System.Threading.Tasks;
using SolveLix.ViewModels;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Logging;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.ViewModels.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public sealed class ExtractCustomCodeDialogViewModel : StandardDialogContentViewModel
    {
        #region fields

        /// <summary>
        /// Created once in the constructor and exposed through Trace. Both the background task and
        /// the service write progress lines to it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly NotifedTrace _trace;

        /// <summary>
        /// Backing field for IsRunning; its setter also raises the Information notification.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _isRunning;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _information;

        /// <summary>
        /// Manual part of IsEnabledClose; the getter also reports true once Task has completed.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _isEnabledClose;

        #endregion

        #region constructors

        /// <summary>
        /// Only the Close command is offered, as the button set and as both special command
        /// arguments. The three paths and the service are stored for later use by Start.
        /// </summary>
        public ExtractCustomCodeDialogViewModel(String exportPath, String originPath, String customCodePath, ICustomCodeService customCodeService, ICodeCruiserDialogCommands commands) : base(new[] { commands.Close }, commands.Close, commands.Close, false)
        {
            ExportPath = exportPath;
            OriginPath = originPath;
            CustomCodePath = customCodePath;
            CustomCodeService = customCodeService;

            _trace = new NotifedTrace();

            // Close starts out disabled until Start finishes or something sets the flag.
            IsEnabledClose = false;
        }

        #endregion

        #region properties

        public ICustomCodeService CustomCodeService { get; set; }

        /// <summary>
        /// Holds the running export. Remains null until Start is called, which IsEnabledClose
        /// checks before reading IsCompleted.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Task<Boolean> Task { get; set; }

        private String ExportPath { get; set; }
        private String OriginPath { get; set; }
        private String CustomCodePath { get; set; }

        /// <summary>
        /// Also notifies Information, so any display bound to both refreshes when the running state
        /// flips.
        /// </summary>
        public Boolean IsRunning { get { return _isRunning; } set { _isRunning = value; OnPropertyChanged("IsRunning"); OnPropertyChanged("Information"); } }

        public String Information { get { return _information; } set { _information = value; OnPropertyChanged("Information"); } }

        /// <summary>
        /// True either when the flag was set or when Task exists and has completed. A finished task
        /// therefore enables Close even if the flag was never set.
        /// </summary>
        public Boolean IsEnabledClose { get { return _isEnabledClose || (Task != null && Task.IsCompleted); } set { _isEnabledClose = value; OnPropertyChanged("IsEnabledClose"); } }

        public NotifedTrace Trace { get { return _trace; } }

        #endregion

        #region methods

        /// <summary>
        /// Order matters. The flags are set before the task starts, and Close is re-enabled only
        /// after the await. On success Information keeps the "Extract custom code..." text; only a
        /// false result replaces it with the failure message.
        /// </summary>
        public async void Start()
        {
            IsRunning = true;
            Information = "Extract custom code...";
            IsEnabledClose = false;

            //run in own thead, so windows ui does not freeze
            Task = System.Threading.Tasks.Task.Factory.StartNew<bool>(() =>
                {
                    try
                    {
                        // The log line names the export and custom code paths. OriginPath is not
                        // in the message but is passed to Export below.
                        Trace.WriteLine("Extracting from '" + ExportPath + "' to '" + CustomCodePath + "'");

                        // The service gets the same trace, so its own messages share the log with
                        // the ones written here. Its boolean return value becomes the task's
                        // result.
                        var returnValue = CustomCodeService.Export(Trace, ExportPath, OriginPath, CustomCodePath);

                        Trace.WriteLine("Completed");

                        return returnValue;
                    }
                    catch (Exception ex)
                    {
                        // The full exception text goes into the trace. Returning false here means
                        // the await below never rethrows an Export failure.
                        Trace.WriteLine("Error: " + ex);
                        return false;
                    }
                });

            // Awaiting resumes on the captured synchronization context. When Start is called from
            // the UI thread, the property updates below therefore run there.
            var succeeded = await Task;

            if (!succeeded)
                Information = "Extract custom code failed.";

            IsRunning = false;
            IsEnabledClose = true;
        }

        /// <summary>
        /// The same gate applies to every command, so the dialog cannot be closed through its
        /// buttons while the export runs.
        /// </summary>
        public override bool CanPress(IDialogCommand command)
        {
            return IsEnabledClose;
        }

        #endregion
    }
}
