/*
 * Keeps open modal forms on a stack, so the form pushed last is the current one and CurrentForm
 * gives null when none is open.
 */
using System.Collections.Generic;
using BusinessFramework.Client.Contracts.Services.Dialogs;

namespace BusinessFramework.Client.Common.Services;

public sealed class ModalFormService : IModalFormService
{
    private readonly Stack<object> _stack = new();

    public object CurrentForm
    {
        get
        {
            if (_stack.Count == 0)
            {
                return null;
            }

            return _stack.Peek();
        }
    }

    public void Push(object form)
    {
        _stack.Push(form);
    }

    public void Pop()
    {
        // Calls must pair with Push; popping an empty stack throws InvalidOperationException.
        _stack.Pop();
    }
}
