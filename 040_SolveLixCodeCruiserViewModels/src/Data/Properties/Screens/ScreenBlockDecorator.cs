/*
 * Wraps an existing screen block view model as an entry in the block region combo box. Name and
 * Inline are read from the block's properties. Equality and the hash code follow the wrapped view
 * model, so two wrappers around the same block count as equal. That lets the block region setter
 * ignore a reselection.
 */
using System;
using System.ComponentModel;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

internal sealed class ScreenBlockDecorator : IScreenBlockDecorator, IEquatable<ScreenBlockDecorator>
{
	private readonly IScreenBlockViewModel _screenBlock;

	public ScreenBlockDecorator(IScreenBlockViewModel screenBlock)
	{
		_screenBlock = screenBlock;
	}

	[Browsable(false)]
	public string Name
	{
		get { return _screenBlock.Properties.Name; }
	}

	[Browsable(false)]
	public string IconName
	{
		get { return GetScreenBlock().IconName; }
	}

	[Browsable(false)]
	public bool IsFactory
	{
		get { return false; }
	}

	[Browsable(false)]
	public bool Inline
	{
		get { return _screenBlock.Properties.Inline; }
	}

	public IScreenBlockViewModel GetScreenBlock()
	{
		return _screenBlock;
	}

	public bool Equals(ScreenBlockDecorator other)
	{
		if (other == null)
			return false;
		// With no == operator declared, this check is on references, a quick path before comparing
		// the wrapped view models.
		if (this == other)
			return true;
		return GetScreenBlock().Equals(other.GetScreenBlock());
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;
		if (this == obj)
			return true;
		// Objects of any other type, including factory decorators, are never equal to this one.
		return obj is ScreenBlockDecorator && Equals((ScreenBlockDecorator) obj);
	}

	public override int GetHashCode()
	{
		return GetScreenBlock().GetHashCode();
	}
}
