/*
 * Holds one exception journal entry: where and when the exception was recorded (date, machine,
 * user, member, source file and line, core version) plus a tree of nodes built from the exception
 * itself. Each property setter stores its value and then passes the property name to
 * OnPropertyChanged from NotifyObject. The setters are internal or private, so entries are filled
 * in from inside this assembly. FileName and DisplayName are computed on each read, and the
 * exception tree exists only after AddException has run.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.ViewModels;
using SystemException = System.Exception;

namespace SolveLix.CodeCruiser.ViewModels.Services.ExceptionJournal;

[DebuggerDisplay("{Message} - {FileName} - {SourceLineNumber}")]
public sealed class ExceptionJournalData : NotifyObject, IExceptionJournalData, IWorkingSession
{
    /// <summary>
    /// The DebuggerBrowsable attributes hide these backing fields in the debugger, leaving the
    /// properties and the DebuggerDisplay text above the class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Version? _coreVersion;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime _date;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string? _machine;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string? _memberName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string? _message;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private IExceptionTreeNode? _root;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string? _sourceFilePath;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _sourceLineNumber;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string? _user;

    /// <summary>
    /// Derived from SourceFilePath on each read, e.g. a path ending in "Services\Journal.cs" gives
    /// "Journal.cs"; Path.GetFileName returns null when the path is null.
    /// </summary>
    [Display(ResourceType = typeof(DisplayResources), Name = "ResourcesFileName", GroupName = "Basic")]
    public string? FileName => Path.GetFileName(SourceFilePath);

    /// <summary>
    /// Wraps Root in a one-element sequence. Before AddException runs, that single element is null,
    /// since the ! operator only silences the nullable warning.
    /// </summary>
    [Browsable(false)]
    public IEnumerable<IExceptionTreeNode> BindingNodes => [Root!];

    [Display(ResourceType = typeof(DisplayResources), Name = "CoreVersion", GroupName = "Basic")]
    public Version? CoreVersion
    {
        get => _coreVersion;
        internal set
        {
            _coreVersion = value;
            OnPropertyChanged(nameof(CoreVersion));
        }
    }

    [Browsable(false)]
    public IExceptionTreeNode? Root
    {
        get => _root;
        // Only AddException assigns Root.
        private set
        {
            _root = value;
            OnPropertyChanged(nameof(Root));
        }
    }

    public DateTime Date
    {
        get => _date;
        internal set
        {
            _date = value;
            OnPropertyChanged(nameof(Date));
        }
    }

    public string? Message
    {
        get => _message;

        internal set
        {
            _message = value;
            OnPropertyChanged(nameof(Message));
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "MemberName", GroupName = "Basic")]
    public string? MemberName
    {
        get => _memberName;
        internal set
        {
            _memberName = value;
            OnPropertyChanged(nameof(MemberName));
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "Machine", GroupName = "Basic")]
    public string? Machine
    {
        get => _machine;
        internal set
        {
            _machine = value;
            OnPropertyChanged(nameof(Machine));
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "SourceFilePath", GroupName = "Basic")]
    public string? SourceFilePath
    {
        get => _sourceFilePath;
        internal set
        {
            _sourceFilePath = value;
            // FileName is derived from this path, so both names are reported in one call.
            OnPropertiesChanged(nameof(SourceFilePath), nameof(FileName));
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "SourceLineNumber", GroupName = "Basic")]
    public int SourceLineNumber
    {
        get => _sourceLineNumber;
        internal set
        {
            _sourceLineNumber = value;
            OnPropertyChanged(nameof(SourceLineNumber));
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = "User", GroupName = "Basic")]
    public string? User
    {
        get => _user;
        internal set
        {
            _user = value;
            OnPropertyChanged(nameof(User));
        }
    }

    /// <summary>
    /// Built with string.Format, so Date is rendered in the current culture and a null User yields
    /// an empty text after "by".
    /// </summary>
    [Display(ResourceType = typeof(DisplayResources), Name = "Name", GroupName = "Basic")]
    public string DisplayName => string.Format("Exception {0} by {1}", Date, User);

    /// <summary>
    /// A null exception is ignored and leaves any earlier tree in place. Otherwise a fresh root
    /// node built with the message service replaces the previous Root before the exception is added
    /// to it, so each call keeps only the latest exception's tree.
    /// </summary>
    internal void AddException(SystemException exception, IMessageService messageService)
    {
        if (exception is null)
        {
            return;
        }

        Root = new ExceptionTreeNode(messageService);
        Root.AddException(exception);
    }
}
