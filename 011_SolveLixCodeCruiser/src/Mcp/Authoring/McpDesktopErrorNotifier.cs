/*
 * Shows MCP tool failures to the desktop user in an exception dialog. ScheduleShow builds the
 * message text immediately, then queues Show on the WPF dispatcher so the dialog is created on the
 * UI thread. FormatMessage assembles Russian-labelled sections: the tool, the code, the message,
 * the details, and, for exceptions other than McpToolException, the type, stack trace and inner
 * exception. FormatDetails renders details as raw text or indented JSON.
 */
using System;
using System.Text;
using System.Text.Json;
using System.Windows;
using System.Windows.Threading;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal static class McpDesktopErrorNotifier
{
    public static void ScheduleShow(
        IWindowsService windowsService,
        IDialogCommands dialogCommands,
        string title,
        string toolName,
        string? errorCode,
        string message,
        object? details = null,
        Exception? exception = null)
    {
        // With no WPF Application running, there is no dispatcher and the error is silently
        // dropped.
        var dispatcher = System.Windows.Application.Current?.Dispatcher;
        if (dispatcher is null)
        {
            return;
        }

        var body = FormatMessage(toolName, errorCode, message, details, exception);
        // BeginInvoke queues the call and returns without waiting, so callers on any thread are
        // not blocked by the dialog.
        dispatcher.BeginInvoke(new Action(() => Show(windowsService, dialogCommands, title, body)), DispatcherPriority.Normal);
    }

    public static void Show(IWindowsService windowsService, IDialogCommands dialogCommands, string title, string message)
    {
        var viewModel = new ExceptionViewModel(dialogCommands, title, message);
        windowsService.ShowDialog(viewModel);
    }

    private static string FormatMessage(string toolName, string? errorCode, string message, object? details, Exception? exception)
    {
        var builder = new StringBuilder();

        if (!string.IsNullOrWhiteSpace(toolName))
        {
            builder.AppendLine($"Инструмент: {toolName}");
        }

        if (!string.IsNullOrWhiteSpace(errorCode))
        {
            builder.AppendLine($"Код: {errorCode}");
        }

        builder.AppendLine();
        builder.AppendLine(message);

        // Explicit details take precedence; otherwise the details carried by an McpToolException
        // are used.
        var effectiveDetails = details ?? (exception as McpToolException)?.Details;
        var detailsText = FormatDetails(effectiveDetails);
        if (!string.IsNullOrWhiteSpace(detailsText))
        {
            builder.AppendLine();
            builder.AppendLine("Подробности:");
            builder.AppendLine(detailsText);
        }

        // Diagnostic sections are added only for other exception types; an McpToolException
        // contributes just its details.
        if (exception is not McpToolException && exception is not null)
        {
            builder.AppendLine();
            builder.AppendLine($"Тип исключения: {exception.GetType().FullName}");

            if (!string.IsNullOrWhiteSpace(exception.StackTrace))
            {
                builder.AppendLine();
                builder.AppendLine("Стек вызовов:");
                builder.AppendLine(exception.StackTrace);
            }

            if (exception.InnerException is not null)
            {
                builder.AppendLine();
                builder.AppendLine("Вложенное исключение:");
                builder.AppendLine(exception.InnerException.ToString());
            }
        }

        // TrimEnd removes the trailing newline left by the last AppendLine.
        return builder.ToString().TrimEnd();
    }

    private static string? FormatDetails(object? details)
    {
        if (details is null)
        {
            return null;
        }

        // Strings pass through as-is so they are not wrapped in JSON quotes.
        if (details is string text)
        {
            return text;
        }

        try
        {
            return JsonSerializer.Serialize(details, new JsonSerializerOptions
            {
                WriteIndented = true,
            });
        }
        catch
        {
            // If serialization throws, for example on an unsupported type, ToString is used so
            // that formatting never makes the notification itself fail.
            return details.ToString();
        }
    }
}
