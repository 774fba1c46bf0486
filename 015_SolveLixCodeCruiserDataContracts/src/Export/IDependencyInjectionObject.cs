/*
 * Reports the services an object uses, worked out against a transformation expression context.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Export
{
    public interface IDependencyInjectionObject
    {
        IEnumerable<UsedService> GetUsedServices(ITransformationExpressionContext context);
    }
}
