/*
 * Holds MCP-driven model edits in a pending session until they are reviewed: a staging copy and a
 * baseline are loaded from disk, each mutation is recorded, and a debounced review is scheduled.
 * When the debounce fires, the review waits while a project mutation is in progress, then runs on
 * the WPF dispatcher. There it either auto-approves or shows a dialog whose approved edits are
 * written into staging before the lazily resolved finalizer commits it. Rejection clears the
 * session and queues a reload of the live solution view. In AI chat mode nothing is scheduled, and
 * review happens only through RequestUserReview.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.Services.Contracts.Windows;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace SolveLix.CodeCruiser.Mcp.Authoring
{
	internal sealed class McpMutationReviewService : IMcpMutationReviewService
	{
		private McpOptions                options;
		private McpStartupContext         startupContext;
		private McpPendingMutationSession session;
		private ISolutionManager          solutionManager;
		private ISolutionService          solutionService;
		private IDomainGenerationService  domainGenerationService;
		private IWindowsService           windowsService;
		private IDialogCommands           dialogCommands;
		private IProjectMutationGate      mutationGate;
		private Lazy<IMcpPendingMutationFinalizer> pendingMutationFinalizer;

		private readonly object _sync = new object();
		/// <summary>
		/// Set to 1 while a review dialog is shown and read with Volatile so background threads see
		/// it.
		/// </summary>
		private int _reviewDialogOpen;
		/// <summary>
		/// 0/1 flag that allows at most one queued dispatcher callback. CompareExchange claims it,
		/// and the callback's finally releases it.
		/// </summary>
		private int _reviewUiPending;
		/// <summary>
		/// Live solution captured at session start and cleared on discard or completion; guarded by
		/// _sync.
		/// </summary>
		private Solution? _activeSolution;

		public McpMutationReviewService(McpOptions                 options,
										McpStartupContext          startupContext,
										McpPendingMutationSession  session,
										ISolutionManager           solutionManager,
										ISolutionService           solutionService,
										IDomainGenerationService   domainGenerationService,
										IWindowsService            windowsService,
										IDialogCommands            dialogCommands,
										IProjectMutationGate       mutationGate,
										Lazy<IMcpPendingMutationFinalizer> pendingMutationFinalizer)
		{
			this.options                   = options;
			this.startupContext            = startupContext;
			this.session                   = session;
			this.solutionManager           = solutionManager;
			this.solutionService           = solutionService;
			this.domainGenerationService   = domainGenerationService;
			this.windowsService            = windowsService;
			this.dialogCommands            = dialogCommands;
			this.mutationGate              = mutationGate;
			this.pendingMutationFinalizer  = pendingMutationFinalizer;
		}

		private McpReviewMode EffectiveReviewMode =>
			McpReviewModeScope.EffectiveMode(options.ReviewMode);

		private bool IsAiChatMode => EffectiveReviewMode == McpReviewMode.AiChat;

		private bool IsAutoCommitMode => EffectiveReviewMode == McpReviewMode.AutoCommit;

		/// <summary>
		/// Review applies only when confirmation is required and the process is not a console run;
		/// most entry points return early otherwise.
		/// </summary>
		public bool IsEnabled =>
			options.RequireUserConfirmationBeforeSave && !startupContext.IsConsoleRun;

		public bool HasPendingSession => session.IsActive;

		public bool IsReviewDialogOpen => Volatile.Read(ref _reviewDialogOpen) > 0;

		/// <summary>
		/// Records the operation name in the session. Outside AI chat mode it also arms the
		/// debounced review.
		/// </summary>
		public void RegisterMutation(string operation)
		{
			if (!IsEnabled)
				return;

			session.Register(operation);

			if (IsAiChatMode)
				return;

			ScheduleReviewDialog();
		}

		public void ScheduleReviewDialog()
		{
			if (!IsEnabled || !session.IsActive)
				return;

			if (IsAiChatMode)
				return;

			// Debounce has a 500 ms floor: a configured 200 becomes 500, while 1500 stays 1500.
			var delay = Math.Max(500, options.ReviewDialogDebounceMilliseconds);
			session.ScheduleReview(ScheduleReviewWhenIdle, delay);
		}

		/// <summary>
		/// Debounce callback. While the mutation gate is busy it reschedules instead of reviewing
		/// mid-mutation, so the dialog waits for an idle window.
		/// </summary>
		private void ScheduleReviewWhenIdle()
		{
			if (!IsEnabled || !session.IsActive)
				return;

			if (mutationGate.IsMutationInProgress)
			{
				ScheduleReviewDialog();
				return;
			}

			RunPendingReviewOnUiThread();
		}

		/// <summary>
		/// Cancels any pending debounce and tries to show the review at once, but still defers
		/// while a mutation is in progress.
		/// </summary>
		public void ShowPendingReviewDialogNow()
		{
			if (!IsEnabled || !session.IsActive)
				return;

			session.CancelScheduledReview();

			if (IsAiChatMode)
				return;

			if (mutationGate.IsMutationInProgress)
			{
				ScheduleReviewDialog();
				return;
			}

			RunPendingReviewOnUiThread();
		}

		private void RunPendingReviewOnUiThread()
		{
			// With no WPF application there is nowhere to show a dialog, so the session simply
			// stays pending.
			var dispatcher = System.Windows.Application.Current?.Dispatcher;

			if (dispatcher is null)
				return;

			// Refuses a second dialog: one is already open, or a callback is already queued and
			// this call lost the atomic claim.
			if (IsReviewDialogOpen || Interlocked.CompareExchange(ref _reviewUiPending, 1, 0) != 0)
				return;

			dispatcher.BeginInvoke(new Action(() =>
			{
				try
				{
					// Checked again on the UI thread because a mutation may have started between
					// queuing and running.
					if (mutationGate.IsMutationInProgress)
					{
						ScheduleReviewDialog();
						return;
					}

					ProcessPendingReviewCore();
				}
				finally
				{
					// Released in finally so an exception from the dialog path cannot leave
					// reviews blocked forever.
					Interlocked.Exchange(ref _reviewUiPending, 0);
				}
			}), System.Windows.Threading.DispatcherPriority.Normal);
		}

		/// <summary>
		/// Runs on the UI thread. It takes the staging solution, obtains a decision, then commits
		/// or discards.
		/// </summary>
		private void ProcessPendingReviewCore()
		{
			if (!session.IsActive)
				return;

			var staging = session.GetStagingSolution();

			if (staging is null)
				return;

			if (IsReviewDialogOpen)
				return;

			// Auto-commit mode shows no dialog. Otherwise the dialog's Ok path has already written the
			// user's edits into staging through ApplyReviewedChanges before the commit below runs, and
			// a failed commit is shown on both paths.
			var decision = IsAutoCommitMode ? McpMutationReviewDecision.Approved : RequestUserReviewCore();

			try
			{
				// The reason tag passed to the finalizer tells automatic commits apart from
				// user-confirmed ones.
				if (decision == McpMutationReviewDecision.Approved)
					pendingMutationFinalizer.Value.CommitPendingChanges(staging, IsAutoCommitMode ? "mcp_auto_commit" : "mcp_user_confirmed");
				else
					DiscardPendingChangesCore();
			}
			catch (McpToolException messageEx)
			{
				// Errors are scheduled for display rather than rethrown, because this runs inside
				// a dispatcher callback. A tool exception keeps its own code and details.
				McpDesktopErrorNotifier.ScheduleShow(
					windowsService,
					dialogCommands,
					"Не удалось сохранить изменения MCP",
					null,
					messageEx.Code,
					messageEx.Message,
					messageEx.Details,
					messageEx);
			}
			catch (Exception ex)
			{
				// Any other failure is reported under the generic McpReviewFailed code.
				McpDesktopErrorNotifier.ScheduleShow(
					windowsService,
					dialogCommands,
					"Не удалось сохранить изменения MCP",
					null,
					"McpReviewFailed",
					ex.Message,
					null,
					ex);
			}
		}

		/// <summary>
		/// No-op when disabled or already active, so the first mutation starts the session and
		/// later ones reuse it. Requires a concrete Solution with a disk path, or throws
		/// ProjectPathRequired.
		/// </summary>
		public void EnsureSessionStarted(ISolution liveSolution, string backupPath)
		{
			if (!IsEnabled || session.IsActive)
				return;


			if (liveSolution is not Solution solution || string.IsNullOrWhiteSpace(solution.SolutionPath))
			{
				throw new McpToolException(
					"ProjectPathRequired",
					"У открытого проекта нет пути на диске. Сохраните проект в Code Cruiser Desktop или откройте его через cc_project_open с projectPath перед MCP-мутациями.");
			}

			var fullPath = Path.GetFullPath(solution.SolutionPath);
			// The project is loaded from disk twice: an untouched baseline for diffing and
			// protection, and a staging copy that receives edits. Only staging is normalized.
			var baselineSolution = (Solution)solutionManager.Load(fullPath, solution.SerializationType);
			var stagingSolution = (Solution)solutionManager.Load(fullPath, solution.SerializationType);

			domainGenerationService.NormalizeImportedDomain(stagingSolution.Module);

			session.Begin(stagingSolution, baselineSolution.Module, backupPath, fullPath);

			lock (_sync)
			{
				_activeSolution = solution;
			}
		}

		public string? TryGetSessionProjectPath() => session.GetProjectPath();

		public string? TryGetSessionBackupPath() => session.GetBackupPath();

		/// <summary>
		/// Returns true only when the session holds a staging Solution.
		/// </summary>
		public bool TryGetStagingSolution(out ISolution stagingSolution)
		{
			stagingSolution = session.GetStagingSolution();

			return stagingSolution is Solution;
		}

		/// <summary>
		/// Without both staging and baseline the snapshot is empty, so a dialog opened then shows
		/// no changes.
		/// </summary>
		public McpMutationReviewSnapshot BuildReviewSnapshot()
		{
			var staging = session.GetStagingSolution();
			var baseline = session.GetBaselineSnapshot();

			if (staging is null || baseline is null)
				return new McpMutationReviewSnapshot();

			return McpMutationPreviewBuilder.Build(baseline, staging.Module, session.GetOperations());
		}

		public string? TryGetBaselineModuleName() => session.GetBaselineModule()?.Name;

		/// <summary>
		/// Returns Approved when disabled, when no session is active or when there is no
		/// dispatcher, so nothing blocks saving in those cases. Off the UI thread it blocks in
		/// Invoke until the dialog closes.
		/// </summary>
		public McpMutationReviewDecision RequestUserReview()
		{
			if (!IsEnabled || !session.IsActive)
				return McpMutationReviewDecision.Approved;

			var dispatcher = System.Windows.Application.Current?.Dispatcher;

			if (dispatcher is null)
				return McpMutationReviewDecision.Approved;

			if (dispatcher.CheckAccess())
				return RequestUserReviewCore();

			// The lambda overwrites this value; it is returned as Rejected only if the lambda
			// never assigns it.
			var decision = McpMutationReviewDecision.Rejected;

			dispatcher.Invoke(() => decision = RequestUserReviewCore(), System.Windows.Threading.DispatcherPriority.Normal);

			return decision;
		}

		private McpMutationReviewDecision RequestUserReviewCore()
		{
			// Set before the snapshot is built so queued reviews see a dialog as open. It is
			// cleared in finally even if the dialog throws.
			Interlocked.Exchange(ref _reviewDialogOpen, 1);

			try
			{
				var snapshot = BuildReviewSnapshot();
				var dialog = new McpMutationReviewDialogViewModel(dialogCommands, snapshot);
				var result = windowsService.ShowDialog(dialog);

				if (result == SolveLix.Services.Contracts.Windows.DialogResult.Ok)
				{
					// On Ok, the dialog's edits are copied into the snapshot and applied to
					// staging. Any other result rejects without touching staging.
					dialog.CommitEditsToSnapshot(snapshot);
					ApplyReviewedChanges(snapshot);

					return McpMutationReviewDecision.Approved;
				}

				return McpMutationReviewDecision.Rejected;
			}
			finally
			{
				Interlocked.Exchange(ref _reviewDialogOpen, 0);
			}
		}

		/// <summary>
		/// Reconciles staging with the edited snapshot. Items are matched by case-insensitive name,
		/// and snapshot items absent from staging are skipped. Removals never touch anything whose
		/// key is in the baseline, so only items added during the session can be dropped.
		/// </summary>
		public void ApplyReviewedChanges(McpMutationReviewSnapshot snapshot)
		{
			var staging = session.GetStagingSolution();

			if (staging is null)
				return;

			var module = staging.Module;
			var baseline = session.GetBaselineSnapshot();

			// Without a baseline these sets are empty, and nothing is protected from removal.
			var existingFieldKeys = baseline?.FieldKeys ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			var existingRelationKeys = baseline?.RelationKeys ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			var existingEnumMemberKeys = baseline?.EnumMemberKeys ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);

			foreach (var entityItem in snapshot.Entities)
			{
				var entity = module.DataObjects.FirstOrDefault(e => string.Equals(e.Name, entityItem.Name, StringComparison.OrdinalIgnoreCase));

				if (entity is null)
					continue;

				if (!string.IsNullOrWhiteSpace(entityItem.DisplayName))
					entity.DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(entityItem.DisplayName, entity.Name);

				var currentFieldNames = entityItem.Fields.Select(f => f.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);

				foreach (var fieldItem in entityItem.Fields)
				{
					// The name is looked up among plain fields first. If another kind of property
					// already uses it, the item is skipped to avoid a duplicate name.
					var field = entity.GetPlainProperties().FirstOrDefault(f => string.Equals(f.Name, fieldItem.Name, StringComparison.OrdinalIgnoreCase));

					if (field is null)
					{
						var existingProperty = entity.Properties
							.FirstOrDefault(property => string.Equals(property.Name, fieldItem.Name, StringComparison.OrdinalIgnoreCase));

						if (existingProperty is not null)
							continue;

						// New field: its type is resolved from the snapshot's data type text, then
						// the database mapping, required flag and display name are applied.
						var plainField = (PlainDataObjectProperty)entity.CreatePlainProperty(fieldItem.Name);

						plainField.SpecialDataType = McpDataTypeResolver.Resolve(module, fieldItem.DataType);
						McpDatabaseFieldMapper.Apply(module, plainField);
						plainField.RequiredValidationRule.IsEnabled = fieldItem.Required;
						plainField.DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(fieldItem.DisplayName, fieldItem.Name);

						entity.Properties.Add(plainField);
					}
					else
					{
						field.DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(fieldItem.DisplayName, field.Name);
						field.SpecialDataType = McpDataTypeResolver.Resolve(module, fieldItem.DataType);
						McpDatabaseFieldMapper.Apply(module, field);
						field.RequiredValidationRule.IsEnabled = fieldItem.Required;
					}
				}

				var fieldsToRemove = entity.GetPlainProperties().ToList();

				foreach (var field in fieldsToRemove)
				{
					// Id is never removed. Any other field is removed only if it is missing from
					// the snapshot and its key is not in the baseline; for example, a baseline
					// "Order.Note" survives.
					if (string.Equals(field.Name, "Id", StringComparison.OrdinalIgnoreCase))
						continue;

					if (currentFieldNames.Contains(field.Name))
						continue;

					var qualifiedName = $"{entity.Name}.{field.Name}";

					if (existingFieldKeys.Contains(qualifiedName))
						continue;

					entity.Properties.Remove(field);
				}
			}

			// Key format is Parent->Child:ChildField, for example "Customer->Order:CustomerId".
			// Staging keys are built the same way so they can match.
			var currentRelationKeys = snapshot.Relations
				.Select(r => $"{r.ParentEntity}->{r.ChildEntity}:{r.ChildField}")
				.ToHashSet(StringComparer.OrdinalIgnoreCase);

			foreach (var entity in module.DataObjects)
			{
				var relationsToRemove = entity.Relations.ToList();

				foreach (var relation in relationsToRemove)
				{
					// A relation without fields, or without a parent, yields empty segments in its
					// key.
					var relationKey = $"{relation.ParentEntity?.Name}->{entity.Name}:{relation.Fields.FirstOrDefault()?.ChildField?.Name}";

					// A relation is kept if the snapshot or the baseline lists it; every other
					// relation is removed from staging.
					if (currentRelationKeys.Contains(relationKey) || existingRelationKeys.Contains(relationKey))
						continue;

					entity.Relations.Remove(relation);
				}
			}

			foreach (var enumItem in snapshot.Enums)
			{
				var enumType = module.Enums.FirstOrDefault(e => string.Equals(e.Name, enumItem.Name, StringComparison.OrdinalIgnoreCase));

				if (enumType is null)
					continue;

				var currentMemberNames = enumItem.Members.Select(m => m.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);

				foreach (var memberItem in enumItem.Members)
				{
					// Matching ignores case, so assigning Name can only change casing; for
					// example, "active" in the snapshot rewrites a value named "Active".
					var enumValue = enumType.Values.FirstOrDefault(v => string.Equals(v.Name, memberItem.Name, StringComparison.OrdinalIgnoreCase));

					if (enumValue is not null)
						enumValue.Name = memberItem.Name;
				}

				var valuesToRemove = enumType.Values.ToList();

				foreach (var value in valuesToRemove)
				{
					if (currentMemberNames.Contains(value.Name))
						continue;

					var qualifiedName = $"{enumType.Name}.{value.Name}";

					if (existingEnumMemberKeys.Contains(qualifiedName))
						continue;

					enumType.Values.Remove(value);
				}
			}

			foreach (var queryItem in snapshot.Queries)
			{
				var query = module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, queryItem.Name, StringComparison.OrdinalIgnoreCase));

				// As with enum members, the case-insensitive match means only the name's casing
				// can change for queries and wizards.
				if (query is not null && !string.IsNullOrWhiteSpace(queryItem.Name))
					query.Name = queryItem.Name;
			}

			foreach (var wizardItem in snapshot.Wizards)
			{
				var wizard = module.Wizards.FirstOrDefault(w => string.Equals(w.Name, wizardItem.Name, StringComparison.OrdinalIgnoreCase));

				if (wizard is not null && !string.IsNullOrWhiteSpace(wizardItem.Name))
					wizard.Name = wizardItem.Name;
			}

			foreach (var screenItem in snapshot.Screens)
			{
				var screen = module.ScreenGroups
					.SelectMany(g => g.Screens)
					.FirstOrDefault(s => string.Equals(s.Name, screenItem.Name, StringComparison.OrdinalIgnoreCase));

				if (screen is not null && !string.IsNullOrWhiteSpace(screenItem.Name))
				{
					screen.Name = screenItem.Name;
					// The screen's display name is overwritten with its name.
					screen.DisplayName = screenItem.Name;
				}
			}
		}

		public void CancelScheduledReview()
		{
			session.CancelScheduledReview();
		}

		public void DiscardPendingChanges()
		{
			DiscardPendingChangesCore();
		}

		/// <summary>
		/// Cancels the timer, clears the session and forgets the active solution, then queues a
		/// reload of the live view.
		/// </summary>
		private void DiscardPendingChangesCore()
		{
			session.CancelScheduledReview();
			session.Clear();

			lock (_sync)
			{
				_activeSolution = null;
			}

			ScheduleLiveUiReload();
		}

		private void ScheduleLiveUiReload()
		{
			var dispatcher = System.Windows.Application.Current?.Dispatcher;

			if (dispatcher is null)
				return;

			dispatcher.BeginInvoke(new Action(() =>
			{
				try
				{
					// Reloads only when the service supports it and a solution is open. Failures
					// are swallowed because this runs as a background dispatcher callback.
					if (solutionService is IViewModelSolutionService solutionService2 && this.solutionService.HasSolution)
						solutionService2.Reload();
				}
				catch
				{
				}
			}), System.Windows.Threading.DispatcherPriority.Background);
		}

		/// <summary>
		/// Ends the session like a discard, but queues no UI reload.
		/// </summary>
		public void CompleteSession()
		{
			session.CancelScheduledReview();
			session.Clear();

			lock (_sync)
			{
				_activeSolution = null;
			}
		}
	}
}
