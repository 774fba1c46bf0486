/*
 * Adds an IServiceCollection extension for this contracts module; its body registers no services.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Compare.Contracts;

public static class CodeCruiserCompareContractsDependencyExtensions
{
  public static void AddCodeCruiserCompareContractsDependencies(this IServiceCollection services)
  {

  }
}
