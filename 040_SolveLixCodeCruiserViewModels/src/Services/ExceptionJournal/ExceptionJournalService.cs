/*
 * Journals exceptions. Each Write sends a fatal message and an error log entry. It then builds an
 * entry holding the caller details, the time, the user, the machine and the entry assembly
 * version, and adds it to an internal collection. The If variants act only when their condition is
 * true, and the Show variants also display the message in an error window. Data is a read-only
 * view over that same collection, so it reflects every later entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.Common.Collections;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;
using Microsoft.Extensions.Logging;

namespace SolveLix.CodeCruiser.ViewModels.Services.ExceptionJournal;

[DebuggerDisplay("Total Exceptions - {Data.Count}")]
public sealed class ExceptionJournalService : NotifyObject, IExceptionJournalService, IExceptionLogService
{
    public ExceptionJournalService(
        IEnvironmentService environmentService,
        IWindowsService windowsService,
        IMessageService messageService,
        ILogger<ExceptionJournalService> logger
    )
    {
        _logger = logger;
        EnvironmentService = environmentService;
        WindowsService     = windowsService;
        MessageService     = messageService;
    }

    #region Properties

    IEnvironmentService EnvironmentService { get; }

    IWindowsService WindowsService { get; }

    IMessageService MessageService { get; }

    public IReadOnlyList<IExceptionJournalData> Data
    {
        get
        {
            // Built once and cached. ReadOnlyCollection wraps Index and doesn't copy it, so new
            // entries appear without rebuilding the wrapper.
            return _data ??= new ReadOnlyCollection<IExceptionJournalData>(Index);
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The caller attributes fill member, file and line from the call site when they are omitted.
    /// The same exception is returned, so the call can sit inside a throw expression.
    /// </summary>
    public T Write<T>(
        T exception,
        [CallerMemberName] string memberName = "",
        [CallerFilePath]   string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0
    ) where T : Exception
    {
        // The message service gets positional {0} placeholders, while the logger call below uses
        // named, structured placeholders.
        MessageService.Fatal(
            "Exception occurred: '{0}', at member: '{1}', file: '{2}', line number: '{3}'",
            exception.Message,
            memberName,
            sourceFilePath,
            sourceLineNumber);
        _logger.LogError(exception, "Exception occurred: '{Message}', at member: '{Member}', file: '{File}', line number: '{Line}'", exception.Message, memberName, sourceFilePath, sourceLineNumber);
        var data = new ExceptionJournalData
        {
            Date             = DateTime.Now,
            Message          = exception.Message,
            MemberName       = memberName,
            SourceFilePath   = sourceFilePath,
            SourceLineNumber = sourceLineNumber,
            User             = System.Environment.UserName,
            Machine          = System.Environment.MachineName,
            CoreVersion      = Assembly.GetEntryAssembly()?.GetName().Version
        };
        data.AddException(exception, MessageService);
        Index.Add(data);
        // The Data instance is the same before and after, so this notification is what tells
        // bindings to re-read it.
        OnPropertyChanged(nameof(Data));
        return exception;
    }

    public T? WriteIf<T>(
        bool condition,
        T exception,
        [CallerMemberName] string memberName = "",
        [CallerFilePath]   string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0
    ) where T : Exception
    {
        if (!condition)
        {
            // Nothing is recorded, and callers receive null instead of the exception.
            return null;
        }
        // The captured caller details are passed on explicitly. Without them, Write would record
        // WriteIf as the caller.
        return Write(exception, memberName, sourceFilePath, sourceLineNumber);
    }

    public void WriteAndShow<T>(
        T exception,
        [CallerMemberName] string memberName = "",
        [CallerFilePath]   string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0
    ) where T : Exception
    {
        Write(exception, memberName, sourceFilePath, sourceLineNumber);
        // The error window is shown only after journaling, so the entry already exists even if
        // showing fails.
        WindowsService.ShowError(exception.Message);
    }

    public void WriteAndShowIf<T>(
        bool condition,
        T exception,
        [CallerMemberName] string memberName = "",
        [CallerFilePath]   string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0
    ) where T : Exception
    {
        if (condition)
        {
            // The caller details are forwarded for the same reason as in WriteIf.
            WriteAndShow(exception, memberName, sourceFilePath, sourceLineNumber);
        }
    }

    #endregion

    #region Fields

    readonly ILogger<ExceptionJournalService> _logger;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    IReadOnlyList<IExceptionJournalData>? _data;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    readonly DataCollectionNew<IExceptionJournalData> _index = new();

    /// <summary>
    /// Index is an alias for _index, and it is the list that Data wraps.
    /// </summary>
    DataCollectionNew<IExceptionJournalData> Index => _index;

    #endregion
}
