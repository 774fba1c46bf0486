using System.Collections.Generic;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.ExceptionJournal;
using SystemException = System.Exception;

namespace SolveLix.CodeCruiser.ViewModels.Services.ExceptionJournal;

/// <summary>
/// One exception of the journal tree; its inner exceptions (all of them for an aggregate) become
/// child nodes. The exception added to the root is written to the message service.
/// </summary>
public sealed class ExceptionTreeNode(IMessageService messageService) : IExceptionTreeNode
{
    private readonly List<ExceptionTreeNode> _children = [];

    public string? Message { get; private set; }

    public string? Details { get; private set; }

    public IReadOnlyList<ExceptionTreeNode> Children => _children;

    public void AddException(SystemException exception)
    {
        messageService.Error(exception.ToString());
        Fill(exception);
    }

    private void Fill(SystemException exception)
    {
        Message = exception.Message;
        Details = exception.ToString();

        IEnumerable<SystemException> inner = exception is System.AggregateException aggregate
            ? aggregate.InnerExceptions
            : exception.InnerException is { } single ? [single] : [];
        foreach (var item in inner)
        {
            var child = new ExceptionTreeNode(messageService);
            child.Fill(item);
            _children.Add(child);
        }
    }
}
