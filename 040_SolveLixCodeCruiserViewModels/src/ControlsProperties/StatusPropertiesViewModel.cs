/*
 * Lets the user link a status control to a ChangeStatusAction found in the surrounding module's
 * screens. It then shows a read-only preview of that action's status enum and the enum's members.
 * The option list is built lazily and only once. It keeps only the actions that fit the bound
 * field and the wizard's entity, sorted by display name. Choosing an option stores its name in
 * Model and, when possible, stamps the enum's Guid onto the bound property as its SpecialDataType.
 * The preview properties all derive from the stored name and are refreshed together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties {
	public sealed class StatusPropertiesViewModel : ControlPropertiesViewModel<StatusProperties> {

		/// <summary>
		/// Stays null until StatusActions is first read and is never reset. Later changes to the
		/// module, binding or entity are not reflected in it.
		/// </summary>
		private StatusActionOption[] _statusActions;

		public StatusPropertiesViewModel(PropertyControlViewModel parent) : base(parent) {
		}

		[GUIComboBox(
			ItemsSourceBinding = nameof(StatusActions),
			SelectedValuePath = nameof(StatusActionOption.Name),
			DisplayMemberPath = nameof(StatusActionOption.DisplayName),
			ClearSelectionButtonVisible = true)]
		[Display(ResourceType = typeof(DisplayResources), Name = "StatusControlAction", Description = "StatusControlActionDesc", GroupName = "Basic", Order = 1)]
		public string StatusAction {
			get => Model.StatusActionName;
			set {
				// The comparison is ordinal, so a change that differs only in case still goes
				// through. For example, "Approve" to "approve" is re-applied, even though lookups
				// elsewhere ignore case.
				if (string.Equals(Model.StatusActionName, value, StringComparison.Ordinal)) {
					return;
				}

				// The name must be stored first, because ResolveLinkedAction reads it back from
				// Model. A null or blank name resolves to no action, so the field's
				// SpecialDataType is left as it was.
				Model.StatusActionName = value;
				ApplyLinkedActionToField(ResolveLinkedAction());
				NotifyStatusPreviewChanged();
				OnPropertyChanged(nameof(StatusAction));
			}
		}

		[Browsable(false)]
		public IEnumerable<StatusActionOption> StatusActions => _statusActions ?? (_statusActions = BuildStatusActions());

		[Browsable(false)]
		public bool HasStatusAction => ResolveLinkedAction() != null;

		[Browsable(false)]
		public bool IsStatusInfoEditable => false;

		[ReadOnly(true)]
		[GUITextBox(Mode = BindingMode.OneWay, IsEnabledBinding = nameof(IsStatusInfoEditable))]
		[Display(ResourceType = typeof(DisplayResources), Name = "StatusControlEnum", Description = "StatusControlEnumDesc", GroupName = "Basic", Order = 2)]
		public string StatusEnumDisplayName => ResolveStatusEnum()?.Name ?? string.Empty;

		[ReadOnly(true)]
		[GUITextBox(Mode = BindingMode.OneWay, IsEnabledBinding = nameof(IsStatusInfoEditable))]
		[Display(ResourceType = typeof(DisplayResources), Name = "StatusControlMembers", Description = "StatusControlMembersDesc", GroupName = "Basic", Order = 3)]
		public string StatusMembersSummary {
			get {
				var statusEnum = ResolveStatusEnum();
				// Returns empty when there is no linked action, no resolvable enum, or an enum
				// with no values.
				if (statusEnum?.Values == null || statusEnum.Values.Count == 0) {
					return string.Empty;
				}

				// For example, values Open (no description) and Closed (description "Done") give
				// "Open, Closed — Done".
				return string.Join(", ", statusEnum.Values.Select(FormatMember));
			}
		}

		private void NotifyStatusPreviewChanged() {
			OnPropertiesChanged(nameof(HasStatusAction), nameof(StatusEnumDisplayName), nameof(StatusMembersSummary));
		}

		private StatusActionOption[] BuildStatusActions() {

			// With no ModuleViewModel ancestor, an empty array is returned and cached, so the list
			// stays empty for this instance's lifetime.
			var module = Parent.GetParent<ModuleViewModel>()?.Model;
			if (module == null) {
				return Array.Empty<StatusActionOption>();
			}

			// When BindingMember is null, fieldName is null and MatchesBoundField skips the
			// field-name test.
			var fieldName = BindingMember?.Name;
			// Null when there is no WizardViewModel ancestor or its model is not an IEntity; every
			// action then passes the entity test.
			var wizardEntity = Parent.GetParent<WizardViewModel>()?.Model?.Model as SolveLix.CodeCruiser.Data.Contracts.Common.IEntity;

			return EnumerateChangeStatusActions(module)
				.Where(a => MatchesBoundField(a, wizardEntity, fieldName))
				.Select(StatusActionOption.From)
				.OrderBy(a => a.DisplayName, StringComparer.CurrentCultureIgnoreCase)
				.ToArray();
		}

		private ChangeStatusAction ResolveLinkedAction() {

			var name = Model.StatusActionName;
			if (string.IsNullOrWhiteSpace(name)) {
				return null;
			}

			// Matching ignores case and takes the first hit, so with duplicate names the one that
			// sorts first by display name wins.
			return StatusActions.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase))?.Action;
		}

		private IEnumType ResolveStatusEnum() {

			var action = ResolveLinkedAction();
			if (action == null) {
				return null;
			}

			// Prefers the enum already set on the action and otherwise asks the action to resolve
			// it through TypesManager. ApplyLinkedActionToField reads only action.StatusEnum, so
			// an enum found only this way appears in the preview but is not written to the field.
			return action.StatusEnum ?? action.ResolveStatusEnum(TypesManager);
		}

		private void ApplyLinkedActionToField(ChangeStatusAction action) {
			// Exits without change when there is no linked action, the action has no StatusEnum,
			// or the bound member is not a PlainDataObjectProperty.
			if (action?.StatusEnum == null || !(BindingMember?.Member is SolveLix.CodeCruiser.Data.DataObjects.PlainDataObjectProperty property)) {
				return;
			}

			property.SpecialDataType = action.StatusEnum.Guid;
		}

		private static string FormatMember(IEnumTypeValue member) {
			if (member == null) {
				return string.Empty;
			}

			return string.IsNullOrWhiteSpace(member.Description) ? member.Name : $"{member.Name} — {member.Description}";
		}

		/// <summary>
		/// Field names are compared only when both are non-blank; for example, bound "State"
		/// against action "Status" is rejected, while a blank action field passes. For the entity
		/// test, a missing entity on either side accepts. Otherwise the same reference, or an equal
		/// Name or CodeName ignoring case, accepts.
		/// </summary>
		private static bool MatchesBoundField(ChangeStatusAction action, SolveLix.CodeCruiser.Data.Contracts.Common.IEntity wizardEntity, string fieldName) {
			if (action == null) {
				return false;
			}

			if (!string.IsNullOrWhiteSpace(fieldName) && !string.IsNullOrWhiteSpace(action.StatusFieldName) &&
				!string.Equals(action.StatusFieldName, fieldName, StringComparison.OrdinalIgnoreCase)) {
				return false;
			}

			if (wizardEntity == null || action.Entity == null) {
				return true;
			}

			if (ReferenceEquals(wizardEntity, action.Entity)) {
				return true;
			}

			return string.Equals(wizardEntity.Name, action.Entity.Name, StringComparison.OrdinalIgnoreCase) ||
				   string.Equals(wizardEntity.CodeName, action.Entity.CodeName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Yields lazily; a null module or null ScreenGroups produces nothing. Items whose
		/// HasActions is false are skipped before their actions are read.
		/// </summary>
		private static IEnumerable<ChangeStatusAction> EnumerateChangeStatusActions(SolveLix.CodeCruiser.Data.Module module) {
			if (module?.ScreenGroups == null) {
				yield break;
			}

			foreach (var screen in module.ScreenGroups.SelectMany(g => g.Screens)) {
				foreach (var item in screen.Children.Recursive().Where(i => i.HasActions)) {
					foreach (var action in item.Actions.Recursive().OfType<ChangeStatusAction>()) {
						yield return action;
					}
				}
			}
		}

		/// <summary>
		/// Name serves as the combo box's selected value, DisplayName as its shown text, and Action
		/// keeps the matched action for resolution.
		/// </summary>
		public sealed class StatusActionOption {

			public string Name { get; set; }
			public string DisplayName { get; set; }
			public ChangeStatusAction Action { get; set; }

			public static StatusActionOption From(ChangeStatusAction action) {
				var enumName = action.StatusEnum?.Name;
				var field = action.StatusFieldName;
				// An empty or blank DisplayName falls back to the action's Name.
				var title = string.IsNullOrWhiteSpace(action.DisplayName) ? action.Name : action.DisplayName;
				// For example, title "Approve", field "State" and enum "OrderStatus" give "Approve
				// (State · OrderStatus)". When both suffix parts are blank, the result is just
				// "Approve".
				var suffixParts = new[] { field, enumName }.Where(s => !string.IsNullOrWhiteSpace(s));

				return new StatusActionOption {
					Name = action.Name,
					DisplayName = suffixParts.Any() ? $"{title} ({string.Join(" · ", suffixParts)})" : title,
					Action = action
				};
			}

			/// <summary>
			/// Falls back to Name when DisplayName is null.
			/// </summary>
			public override string ToString() => DisplayName ?? Name;
		}
	}
}
