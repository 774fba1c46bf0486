/*
 * Declares an empty welcome-step view model that has a parameterless constructor and holds no
 * state or behaviour.
 */
using System.Windows;
using SolveLix.CodeCruiser.Services.Contracts;
using Microsoft.Extensions.DependencyInjection;
using ICSharpCode.AvalonEdit.Highlighting;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.ScreenBlocks.Controls
{
    public sealed class WelcomeStepViewModel
    {
        public WelcomeStepViewModel()
        {
            
        }
    }
}
