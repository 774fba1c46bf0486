/*
 * Shows two processes, either as file paths or as Process objects, arranged vertically by default
 * or horizontally, and returns a ShowProcessResult.
 */
using System.Diagnostics;

namespace BusinessFramework.Client.Contracts.Services;

public interface IShowProcessService
{
    ShowProcessResult ShowProcesses(string firstFile, string secondFile, ShowProcessArrangement arrangement = ShowProcessArrangement.Vertical);

    ShowProcessResult ShowProcesses(Process first, Process second, ShowProcessArrangement arrangement = ShowProcessArrangement.Vertical);
}
