/*
 * Serializable, sealed tree item model with only a parameterless constructor.
 */
using System;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.Controls
{
	[Serializable]
	public sealed class Control : BaseTreeItemModel
	{
		public Control()
		{
		}
	}
}
