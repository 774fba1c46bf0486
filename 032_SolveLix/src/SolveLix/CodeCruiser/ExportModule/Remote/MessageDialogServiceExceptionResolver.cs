/*
 * Gives the Remote module a concrete, sealed exception resolver whose behaviour comes entirely
 * from BaseMessageDialogServiceExceptionResolver.
 */
using System.Net.Http;
using BusinessFramework.Client.Common.Services;

namespace SolveLix.CodeCruiser.ExportModule.Remote;

sealed class MessageDialogServiceExceptionResolver : BusinessFramework.Client.Common.Services.BaseMessageDialogServiceExceptionResolver
{
    public MessageDialogServiceExceptionResolver()
    {
            
    }
}
