/*
 * Grid control for one details block property. It holds the property view model and a factory for
 * the visual element, and binds each created element to itself.
 */
using SolveLix.ViewModels.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using System;
using System.Windows;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks.Presentation;

public sealed class DetailsGridControl : GridControl
{
	private readonly Func<FrameworkElement> _control;

	public DetailsGridControl(DetailsScreenBlockPropertyViewModel property, GridAppearanceProperties apperance, Func<FrameworkElement> control) : base(apperance)
	{
		_control = control;
		Property = property;
	}

	public DetailsScreenBlockPropertyViewModel Property { get; private set; }

	/// <summary>
	/// Calls the factory each time and sets the returned element's DataContext to this control.
	/// Bindings inside the element can then reach Property and the appearance that was passed to
	/// the base grid control.
	/// </summary>
	public override object CreateControl()
	{
		var b = _control();
		b.DataContext = this;
		return b;
	}
}
