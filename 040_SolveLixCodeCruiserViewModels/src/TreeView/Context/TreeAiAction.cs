using System.Collections.Generic;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

/// <summary>
/// One AI entry of a tree context menu: its menu header and the prompt template sent to the chat.
/// </summary>
public sealed class TreeAiAction
{
	public TreeAiActionKind Kind { get; set; }

	/// <summary>
	/// Keeps entries of one kind apart (part of the command name).
	/// </summary>
	public string Scope { get; set; }

	public string MenuHeader { get; set; }

	public string PromptTemplate { get; set; }

	public IReadOnlyList<string> PreferredTools { get; set; } = [ ];

	public string CompositeToolName { get; set; }

	/// <summary>
	/// Fills {Name} (the item's display name) and {EntityName}, then names the tools to use.
	/// </summary>
	public string BuildPrompt( ITreeItemViewModel item, string entityName )
	{
		var prompt = (PromptTemplate ?? string.Empty)
			.Replace( "{Name}", item?.DisplayName ?? string.Empty )
			.Replace( "{EntityName}", entityName ?? string.Empty );
		if( !string.IsNullOrEmpty( CompositeToolName ) )
			prompt += $" Use {CompositeToolName}.";
		if( PreferredTools is { Count: > 0 } )
			prompt += " Preferred tools: " + string.Join( ", ", PreferredTools ) + ".";
		return prompt;
	}
}
