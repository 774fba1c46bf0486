/*
 * Picker entry for a workflow step that stores a null-safe id and title and joins them into one
 * display string.
 */
using System;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;

public sealed class WorkflowStepPickItem
	{
	public WorkflowStepPickItem(string id, string title)
		{
		Id = id ?? String.Empty;
		Title = title ?? String.Empty;
		}

	public string Id { get; }

	public string Title { get; }

	/// <summary>
	/// The comparison is ordinal. With id "start", the title "Start" shows "start — Start", while
	/// the title "start" or a blank title shows only "start".
	/// </summary>
	public string Display =>
		String.IsNullOrWhiteSpace(Title) || String.Equals(Title, Id, StringComparison.Ordinal)
			? Id
			: Id + " — " + Title;

	public override string ToString() => Display;
	}
