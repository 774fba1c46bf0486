/*
 * Progress reporting for a process bracketed by BeginProcess and EndProcess: SendPercent and
 * SendText feed the PercentChange and TextChange events, CancelMethod supports cancelling, and
 * Suspend, Resume and CheckSuspend control pausing.
 */
using System;

namespace BusinessFramework.Contracts.Utils.Processing;

public interface ICallBack
{
	event EventHandler<CallBackEventArgs> PercentChange;

	event EventHandler<TextCallBackEventArgs> TextChange;

	Func<bool> CancelMethod { get; set; }

	bool Cancelled { get; }

	int CurrentPercent { get; }

	bool HasDynamicRightBorder { get; }

	int RightBorderIncrementStep { get; }

	int RightBorder { get; }

	void BeginProcess();

	void EndProcess();

	void SendPercent(int percent);

	void OnCallBack(object sender, CallBackEventArgs e);

	void OnTextCallBack(object sender, TextCallBackEventArgs e);

	void SendText(string text);

	void Suspend();

	void Resume();

	void CheckSuspend();
}

public enum MultiProcessStatuses
{
    None,
    Processing
}

/// <summary>
/// Whether several processes run in parallel or one after another.
/// </summary>
public enum MultiProcessTypes
{
    Parallel,
    StepByStep,
    StepByStepPercentLimit
}
