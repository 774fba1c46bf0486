using System;
using BusinessFramework.Client.Contracts.Screens;
using BusinessFramework.Client.Contracts.Screens.Render;
using BusinessFramework.Client.Contracts.Screens.Render.Controls;
using BusinessFramework.Contracts.GuiSettings.Screens;

namespace BusinessFramework.Client.Common.Screens
{
	/// <summary>
	/// Stand-in for the business-application screen renderer, which this designer does not ship: the
	/// designer shows no server-defined screens, so rendering one is refused.
	/// </summary>
	public sealed class ScreenRender : IScreenRender
	{
		public IScreenControl RenderScreen(Screen settings, Func<IScreenViewModel, IScreenViewModel> viewModelPreviewFunc = null)
		{
			throw new NotSupportedException("Server-defined screens are not rendered by this application.");
		}
	}
}
