/*
 * Defines a Refresh action that carries no state of its own, reports ActionType.Refresh, and
 * clones itself through the base copy constructor.
 */
namespace SolveLix.CodeCruiser.Data.Actions;

using System;

using Base;

using Contracts.Actions;
using Contracts.Screens;
using Contracts.Wizards;

[Serializable]
public sealed class RefreshAction : ActionBase
{
	public RefreshAction()
	{
	}

	public RefreshAction(RefreshAction origin, ICloneContext context) : base(origin, context)
	{
	}
		
	protected override ActionType GetActionType()
		=> ActionType.Refresh;

	/// <inheritdoc />
	public override IActionItem Clone(ICloneContext context)
		=> new RefreshAction(this, context);
}
