/*
 * Extension hook for data services; its body registers no services.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.Data;

public static class DataDependencyExtensions
{

	public static void AddDataDependencies(this IServiceCollection services)
	{
	}
}
