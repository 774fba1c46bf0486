/*
 * Wraps a wizard as an action whose action type is fixed at construction. Assigning a different
 * wizard rebuilds the inputs from it. Clones share the same wizard and name suffix. Parameter
 * lookup and link support depend on the wizard and the action type.
 */
namespace SolveLix.CodeCruiser.Data.Actions;

using System;

using Base;

using Contracts.Actions;
using Contracts.Actions.Inputs;
using Contracts.Link;
using Contracts.Serialization.Converters;
using Contracts.Screens;
using Contracts.Wizards;

using Inputs;

using Serialization;

/// <summary>
/// Hosts wizard action.
/// </summary>
[Serializable]
public sealed class WizardAction : ActionBase, IWizardAction
{
	private IWizard? _wizard;
	private readonly ActionType _type;

	/// <summary>
	/// Creates new instance of object.
	/// </summary>
	[System.Text.Json.Serialization.JsonConstructorAttribute]
	public WizardAction(ActionType actionType)
	{
		_type = actionType;
	}
		
	private WizardAction(WizardAction origin, ICloneContext context) : base(origin, context)
	{
		_type = origin._type;
		// The clone keeps the same wizard object, so both actions refer to one wizard.
		_wizard = origin._wizard;
		NameSuffix = origin.NameSuffix;
	}

	/// <summary>
	/// Wizard model.
	/// </summary>
	[System.Text.Json.Serialization.JsonPropertyOrder(-1)]
	[System.Text.Json.Serialization.JsonPropertyName(@"$wizard")]
	[WizardContractLinkJsonConverter]
	public IWizard? Wizard
	{
		get => _wizard;
		set
		{
			// Assigning the current instance returns early, so inputs are not rebuilt.
			if (_wizard == value)
				return;

			_wizard = value;
			RefreshInputs(null);
		}
	}

	/// <summary>
	/// Unlike the Wizard setter, this replaces the reference without refreshing inputs, and ignores
	/// null so an existing wizard is never cleared.
	/// </summary>
	internal void RebindWizardReference(IWizard? wizard)
	{
		if (wizard is null || _wizard == wizard)
			return;

		_wizard = wizard;
	}
		
	/// <summary>
	/// Suffix of generated object name after wizard execution.
	/// </summary>
	public string NameSuffix { get; set; }

	protected override ActionType GetActionType()
		=> _type;

	/// <inheritdoc />
	public override void RefreshInputs(SolveLix.Common.Logging.ITrace? trace = null)
		=> Inputs.RefreshInputs(Wizard, addKey: ActionType != ActionType.Execute, addWizardParameters: true, trace: trace);

	internal override IInputJsonSerializationContext GetInputJsonSerializationContext(IActionSerializationContext context)
		=> new WizardActionJsonSerializationContext(context, this);

	/// <summary>
	/// Throws when no wizard is set, since parameter positions come from the wizard.
	/// </summary>
	public override int GetParameterIndex(IInputMember inputMember)
		=> Wizard?.GetParameterIndex(inputMember) ?? throw new NullReferenceException("Missed wizard");

	/// <summary>
	/// Wizard method results are linkable only for Execute actions, and parameter links always are.
	/// </summary>
	public override bool IsMemberSupported(LinkType type)
		=> type switch
		{
			LinkType.WizardMethodResult => ActionType == ActionType.Execute,
			LinkType.ParameterValue or LinkType.ParameterNameValue => true,
			_ => base.IsMemberSupported(type)
		};

	/// <inheritdoc />
	public override IActionItem Clone(ICloneContext context)
		=> new WizardAction(this, context);
}
