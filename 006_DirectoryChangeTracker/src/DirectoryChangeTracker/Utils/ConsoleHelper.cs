/*
 * Prints a line in the given console colour, then restores the previous foreground colour.
 */
using System;

namespace DirectoryChangeTracker.Utils
{
	public static class ConsoleHelper
	{
		public static void WriteLine(string message, ConsoleColor color)
		{
			ConsoleColor previousForegroundColor = Console.ForegroundColor;
			Console.ForegroundColor = color;
			Console.WriteLine(message);
			Console.ForegroundColor = previousForegroundColor;
		}
	}
}
