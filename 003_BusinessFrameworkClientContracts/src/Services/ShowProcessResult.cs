/*
 * Immutable record that pairs an arrangement value with two processes; the constructor stores its
 * arguments without checks and nothing else sets them.
 */
using System.Diagnostics;

namespace BusinessFramework.Client.Contracts.Services
{
	public sealed class ShowProcessResult
	{
		public ShowProcessResult(ShowProcessArrangement arrangement, Process first, Process second)
		{
			Arrangement = arrangement;
			First = first;
			Second = second;
		}

		public ShowProcessArrangement Arrangement { get; private set; }

		public Process First { get; private set; }

		public Process Second { get; private set; }
	}
}
