/*
 * Progress event data: one type carries a settable percent, the other a settable, nullable text.
 */
using System;

namespace BusinessFramework.Contracts.Utils.Processing;

public class CallBackEventArgs(int percent) : EventArgs
{
	public int Percent { get; set; } = percent;
}

public class TextCallBackEventArgs(string text) : EventArgs
{
	public string? Text { get; set; } = text;
}
