/*
 * Converts action inputs into export declarations and values, and renders CLR constants and
 * global-context namespaces as generated code.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

public interface IInputConverter
{
    /// <summary>
    /// Values are resolved through the given data-type manager.
    /// </summary>
    InputDeclarationValue GetInputValue(IInput input, IDataTypeManager manager);

    InputDeclarations GetInputExports(IParametersHolder parametersHolder, IEnumerable<IInput> action);

    /// <summary>
    /// Renders a value of the given CLR type as constant text.
    /// </summary>
    string GetClrConstant(Type type, object value);

    /// <summary>
    /// Returns a function instead of a string, so the namespace can be built later from whichever
    /// common usings the caller provides.
    /// </summary>
    Func<ICommonUsings, string> ResolveGlobalContextNamespace(IGlobalContext context);
}
