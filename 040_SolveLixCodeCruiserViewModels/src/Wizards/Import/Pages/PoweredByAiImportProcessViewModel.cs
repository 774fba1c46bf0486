/*
 * Drives a wizard page that creates and saves a new solution, runs AI generation from the
 * context's input file, charges the signed-in account, and then creates data queries, wizards and
 * screens. Run does this work on a background task held in Task, and CanLeave blocks navigation
 * while that task exists or a payment is pending. If the charge fails for lack of funds,
 * IsAwaitingPayment turns on the retry and open-account commands. RetryPaymentAsync then repeats
 * only the charge and the post-generation steps, reusing the stored property count and build task
 * id. Either path raises a Result change on the context only after full completion.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.CodeCruiser.ViewModels.Services.Import;
using SolveLix.Common.Logging;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.Logging;
using SolveLix.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages
{
    /// <summary>
    /// Import > Create Process 单页 ViewModel ：我们之前的Create Solution Wizard 向导跳转到本页面执行 
    /// </summary>
    /// <remarks>
    /// 只有这个才是 激活的 Pages 
    /// </remarks>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public class PoweredByAiImportProcessViewModel : ImportWizardPageViewModel
    {
        private readonly IDomainImportService _domainImportService;
        private readonly IDomainGenerationService _domainGenerationService;
        private readonly ISignInService _signInService;
        private bool _showProgress;
        private NotifedTrace _trace;
        /// <summary>
        /// Set to true only when a charge reports insufficient funds; every other charge outcome
        /// and every reset clears it.
        /// </summary>
        private bool _isAwaitingPayment;
        private bool _isGenerationCompleted;
        /// <summary>
        /// Set to true once generation output exists and has been reloaded, and cleared after the
        /// post-generation steps finish, so a retry can only resume between those two points.
        /// </summary>
        private bool _readyForPostGenerationSteps;
        /// <summary>
        /// Counted from the reloaded solution after generation and passed to the charge call; a
        /// retry sends the same count again.
        /// </summary>
        private int _pendingEntityPropertyCount;
        /// <summary>
        /// Read from the import service right after generation and sent with the charge; it is null
        /// after a reset.
        /// </summary>
        private int? _desktopArtifactBuildTaskId;

        /// <summary>
        /// 构造函数 : 
        ///  1- 页面名称传递到 ImportWizardPageViewModel 的第一个参数 
        /// </summary>
        public PoweredByAiImportProcessViewModel(
            IDomainImportService domainImportService,
            IDomainGenerationService domainGenerationService,
            ISignInService signInService,
            ICommandFactory commandFactory) : base(
            "PoweredByAiImportProcess",
            Resources.PoweredByAiImportProcessPage_Caption,
            Resources.PoweredByAiImportProcessPage_Description,
            false,
            ImportWizardType.PoweredByAI)
        {
            _domainImportService = domainImportService;
            _domainGenerationService = domainGenerationService;
            _signInService = signInService;
            // Both commands have can-execute delegates that depend on IsAwaitingPayment and Task,
            // which is why RefreshPaymentCommands is called whenever either of those changes.
            RetryPaymentCommand = commandFactory.CreateCommand("RetryAiPayment", RetryPayment, CanRetryPayment);
            OpenPaymentCommand = commandFactory.CreateCommand("OpenAiPayment", OpenPaymentOnSite, CanOpenPaymentOnSite);
        }

        /// <summary>
        /// 显示运行中
        /// </summary>
        public bool ShowProgress
        {
            get
            {
                return _showProgress;
            }
            set
            {
                _showProgress = value;
                // Raises a notification on every set, even when the value is unchanged.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否等待付费重试。
        /// </summary>
        public bool IsAwaitingPayment
        {
            get
            {
                return _isAwaitingPayment;
            }
            private set
            {
                // The early return prevents repeated notifications and command requeries when the
                // value does not change.
                if (_isAwaitingPayment == value)
                {
                    return;
                }

                _isAwaitingPayment = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ShowPaymentActions));
                // Re-queries the commands because both of their can-execute checks read this
                // value.
                RefreshPaymentCommands();
            }
        }

        /// <summary>
        /// 是否仅显示付费页面动作按钮。
        /// </summary>
        public bool ShowPaymentActions => IsAwaitingPayment;

        /// <summary>
        /// 重试扣费命令。
        /// </summary>
        public System.Windows.Input.ICommand RetryPaymentCommand { get; }

        /// <summary>
        /// 打开账户付费页面命令。
        /// </summary>
        public System.Windows.Input.ICommand OpenPaymentCommand { get; }

        /// <summary>
        /// 日志的 NotifedTrace 跟踪记录
        /// </summary>
        public NotifedTrace Trace
        {
            get
            {
                return _trace;
            }
            private set
            {
                _trace = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 向前进入本页面时自动执行 Run()
        /// </summary>
        /// <param name="direction"></param>
        public override void Shown(WizardNavigation direction)
        {
            // Only forward navigation starts a run; returning to the page from a later page leaves
            // the existing trace and state as they are. Run is not awaited here.
            if (direction == WizardNavigation.Next)
            {
                Run();
            }

            base.Shown(direction);
        }

        /// <summary>
        /// 不能离开 : 正在运行或等待付费
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override bool CanLeave(WizardNavigation direction)
        {
            // Task is non-null from the start of a run or retry until the code after its await
            // clears it.
            return Task == null && !IsAwaitingPayment && base.CanLeave(direction);
        }

        /// <summary>
        /// 任务
        /// </summary>
        private Task Task { get; set; }

        /// <summary>
        /// 创建新的 Solution 
        /// </summary>
        private void CreateNewSolution()
        {
            // The return value of GetResult is discarded; the next line writes ResultSolution to
            // the selected project directory as a YAML project.
            _ = Context.GetResult();

            Context.ResultSolution.Save(Context.SelectedProjectDirectory, SerializationType.YamlProject, null);
        }

        /// <summary>
        /// Import > Create Solution > Create Process 页面执行 
        /// </summary>
        private async Task Run()
        {
            ShowProgress = true;
            // A new trace on each run drops the output of earlier runs; a retry, by contrast,
            // keeps writing to the same trace.
            Trace = new NotifedTrace();
            ResetRuntimeState();

            // Any return inside this lambda ends only the background work; the cleanup after the
            // await still runs.
            Task = Task.Run(async () =>
            {
                try
                {
                    if (IsCreateSolutionMode)
                    {
                        Trace.WriteLine($"Importing objects...");
                    }
                    else
                    {
                        Trace.WriteLine($"Synchronizing objects...");
                    }

                    Trace.WriteLine(null);

                    #region 生成 解决方案 

                    // 创建  
                    CreateNewSolution();

                    Context.ResultSolution.Save();

                    // The first delegate receives the input file path and the second receives an
                    // error string. On any error the message is traced and the run stops without
                    // charging or marking completion.
                    if (!await Context.AiInputFilePath.Match(async (string filePath) =>
                    {
                        var resultDomain = await _domainImportService.ProcessApiGeneration(
                            filePath,
                            Context.DefaultCulture,
                            Context.SelectedProjectDirectory,
                            Context.DatabasePlatform.Name,
                            Trace);

                        // The no-value branch counts as success; an error string is traced and
                        // fails the run.
                        return resultDomain.Match(
                            () =>
                            {
                                return true;
                            }, (string error) =>
                            {
                                Trace.WriteLine(error);
                                return false;
                            });
                    }, (string error) =>
                    {
                        Trace.WriteLine(error);
                        return Task.FromResult(false);
                    })) return;

                    // The solution is reloaded before the count so that the count reads the
                    // entities that generation just wrote.
                    Context.ReloadResultSolution();
                    _desktopArtifactBuildTaskId = _domainImportService.LastDesktopArtifactBuildTaskId;
                    _pendingEntityPropertyCount = CountGeneratedEntityProperties();
                    _readyForPostGenerationSteps = true;

                    // On failure _readyForPostGenerationSteps stays true, so a retry can resume at
                    // the charge when payment is awaited.
                    if (!TryCaptureDesktopGenerationCharge())
                    {
                        return;
                    }

                    RunPostGenerationSteps();
                    // Cleared before completion is marked, so CanRetryPayment cannot rerun the
                    // post-generation steps.
                    _readyForPostGenerationSteps = false;
                    Trace.WriteLine("Complete");
                    _isGenerationCompleted = true;

                    #endregion
                }

                catch (Exception ex)
                {
                    // Exceptions are traced and swallowed, so the task completes normally and the
                    // cleanup below always runs.
                    Trace.WriteLine("Import failed. Error:" + ex.Message);
                }
            });

            // 等待 最上面的 Task.Run( 执行完毕 
            await Task;
            ShowProgress = false;
            // Task is cleared before the commands are refreshed, so their can-execute checks see
            // that no work is running.
            Task = null;
            RefreshPaymentCommands();

            if (_isGenerationCompleted)
            {
                // Raised only after generation, charge and post-generation steps have all
                // succeeded.
                Context.RaiseChanges(ImportWizardContextChanges.Result);
            }
        }

        /// <summary>
        /// 重试扣费。
        /// </summary>
        private void RetryPayment()
        {
            // The returned task is discarded, so the command returns immediately;
            // RetryPaymentAsync traces its own failures.
            _ = RetryPaymentAsync();
        }

        /// <summary>
        /// 是否可以重试扣费。
        /// </summary>
        private bool CanRetryPayment()
        {
            // Retry needs a pending payment, no running work, and generation output that is still
            // waiting for its post-generation steps.
            return IsAwaitingPayment && Task == null && _readyForPostGenerationSteps;
        }

        /// <summary>
        /// 打开网页端付费页面。
        /// </summary>
        private void OpenPaymentOnSite()
        {
            // The URL must be obtained and must not be blank; otherwise the user is told to sign
            // in.
            if (!_signInService.TryGetDashboardUrl(out var dashboardUrl) || string.IsNullOrWhiteSpace(dashboardUrl))
            {
                Trace.WriteLine("Unable to open account page. Please sign in and try again.");
                return;
            }

            try
            {
                // UseShellExecute lets the operating system open the URL in its default handler
                // instead of treating it as an executable.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = dashboardUrl,
                    UseShellExecute = true
                });
                Trace.WriteLine("Account page opened in browser.");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Unable to open account page: " + ex.Message);
            }
        }

        /// <summary>
        /// 是否可以打开账户页面。
        /// </summary>
        private bool CanOpenPaymentOnSite()
        {
            return IsAwaitingPayment && Task == null;
        }

        /// <summary>
        /// 刷新付费动作按钮。
        /// </summary>
        private void RefreshPaymentCommands()
        {
            // Asks the WPF CommandManager to raise requery events, so commands that listen to it
            // re-evaluate their can-execute state.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            OnPropertyChanged(nameof(ShowPaymentActions));
        }

        /// <summary>
        /// 扣减生成点数。
        /// </summary>
        private bool TryCaptureDesktopGenerationCharge()
        {
            // There are four outcomes: the call fails, the amount is charged, funds are
            // insufficient, or some other failure. Only insufficient funds leaves the page
            // awaiting payment.
            if (!_signInService.TryChargeDesktopGeneration(
                    _pendingEntityPropertyCount,
                    _desktopArtifactBuildTaskId,
                    out var chargeResult))
            {
                // chargeResult may be null when the call fails, so its message is read with a null
                // check before the default text is used.
                var failureMessage = string.IsNullOrWhiteSpace(chargeResult?.Message)
                    ? "Unable to capture generation payment. Please sign in and try again."
                    : chargeResult.Message;
                Trace.WriteLine(failureMessage);
                IsAwaitingPayment = false;
                return false;
            }

            // IsCharged is checked first, so a charged result is treated as success even if it
            // also reports remaining debt.
            if (chargeResult.IsCharged)
            {
                Trace.WriteLine(
                    $"Generation payment captured. Cost: {chargeResult.GenerationTokenCost} tokens. Balance: {chargeResult.TokenBalance}.");
                IsAwaitingPayment = false;
                return true;
            }

            if (IsInsufficientFunds(chargeResult))
            {
                IsAwaitingPayment = true;
                Trace.WriteLine(
                    $"Not enough tokens. Charged now: {chargeResult.ChargedAmount}. Remaining debt: {chargeResult.RemainingTokenDebt}. Balance: {chargeResult.TokenBalance}.");
                Trace.WriteLine("Open account/payment, top up tokens, then click Retry payment.");
                return false;
            }

            var message = string.IsNullOrWhiteSpace(chargeResult.Message)
                ? "Failed to capture generation payment."
                : chargeResult.Message;
            Trace.WriteLine(message);
            IsAwaitingPayment = false;
            return false;
        }

        /// <summary>
        /// 判断是否为余额不足。
        /// </summary>
        private static bool IsInsufficientFunds(DesktopGenerationChargeResult chargeResult)
        {
            // Either test is enough: a debt of 5 with any status, or a debt of 0 with the status
            // "insufficientfunds" in any letter case, counts as insufficient funds.
            return chargeResult.RemainingTokenDebt > 0 ||
                string.Equals(chargeResult.ChargeStatus, "InsufficientFunds", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 继续执行扣费成功后的后处理。
        /// </summary>
        private void RunPostGenerationSteps()
        {
            // Each generator is followed by a save and a reload, so the next generator works on
            // the module as persisted by the previous step.
            Trace.WriteLine("Creating Data Queries...");
            _domainGenerationService.CreateDataQueries(Context.ResultSolution.Module);
            Context.ResultSolution.Save();
            Context.ReloadResultSolution();

            Trace.WriteLine("Creating Wizards...");
            _domainGenerationService.CreateWizards(Context.ResultSolution.Module);
            Context.ResultSolution.Save();
            Context.ReloadResultSolution();

            Trace.WriteLine("Creating Screens...");
            _domainGenerationService.CreateScreens(Context.ResultSolution.Module);
            Context.ResultSolution.Save();
            Context.ReloadResultSolution();
        }

        /// <summary>
        /// 统计实体字段数量。
        /// </summary>
        private int CountGeneratedEntityProperties()
        {
            // A missing solution or module gives 0. For example, non-system objects with 3 and 4
            // properties plus a system object with 10 give a count of 7; null entries are skipped
            // and null property lists count as 0.
            var module = Context.ResultSolution?.Module;
            if (module == null)
            {
                return 0;
            }

            return module.DataObjects
                .Where(dataObject => dataObject != null && !dataObject.IsSystem)
                .Sum(dataObject => dataObject.Properties?.Count ?? 0);
        }

        /// <summary>
        /// 重置扣费阶段的运行时状态。
        /// </summary>
        private void ResetRuntimeState()
        {
            // Called at the start of each run so that completion, retry readiness and charge
            // inputs from an earlier run cannot carry over.
            _isGenerationCompleted = false;
            _readyForPostGenerationSteps = false;
            _pendingEntityPropertyCount = 0;
            _desktopArtifactBuildTaskId = null;
            IsAwaitingPayment = false;
        }

        /// <summary>
        /// 重试等待付费的动作。
        /// </summary>
        private async Task RetryPaymentAsync()
        {
            // Checked again here because the command may run while its enabled state is stale.
            if (!CanRetryPayment())
            {
                return;
            }

            ShowProgress = true;
            // No reset happens here and no new trace is created, so the retry reuses the stored
            // count and task id and appends to the existing output.
            Task = Task.Run(() =>
            {
                try
                {
                    Trace.WriteLine("Retrying generation payment...");
                    if (!TryCaptureDesktopGenerationCharge())
                    {
                        return;
                    }

                    RunPostGenerationSteps();
                    Trace.WriteLine("Complete");
                    // Both flags are set before the task completes, so the code after the await
                    // sees completion and CanRetryPayment is false from then on.
                    _isGenerationCompleted = true;
                    _readyForPostGenerationSteps = false;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Import failed. Error:" + ex.Message);
                }
            });

            await Task;
            ShowProgress = false;
            Task = null;
            RefreshPaymentCommands();

            if (_isGenerationCompleted)
            {
                Context.RaiseChanges(ImportWizardContextChanges.Result);
            }
        }
    }
}
