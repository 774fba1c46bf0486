using System;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

/// <summary>
/// Lazily resolves the <see cref="IAiChatViewModel"/> only when a prompt is actually submitted.
/// </summary>
public sealed class AiChatPromptLauncher : IAiChatPromptLauncher {
	private readonly Lazy<IAiChatViewModel> _aiChat;

	public AiChatPromptLauncher(Lazy<IAiChatViewModel> aiChat) {
		_aiChat = aiChat;
	}

	/// <summary>
	/// Blank prompts finish at once without creating the chat view model.
	/// </summary>
	public System.Threading.Tasks.Task SubmitPromptAsync(string prompt) {
		if (string.IsNullOrWhiteSpace(prompt)) {
			return System.Threading.Tasks.Task.CompletedTask;
		}

		// The first non-blank prompt creates the chat view model; later prompts reuse the same
		// instance.
		return _aiChat.Value.SubmitPromptAsync(prompt);
	}
}
