/*
 * Wraps a named text-transform export item as its own code-behind export, named after the wrapped
 * item. The C# and JavaScript variants differ only in how that name is built. Type and service
 * usage queries go to the wrapped item when it implements the matching interface; otherwise they
 * return an empty sequence.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data;

public abstract class BaseCodeBehindExport<T>(T data, string name) : NamedTextTransformExportData(name), IExportDataTypeConsumer, IDependencyInjectionObject where T : INamedTextTransformExportData
{
    public T Data { get; } = data;
    
    public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager) => (Data as IExportDataTypeConsumer)?.GetUsedDataTypes(typesManager) ?? [];
    
    public IEnumerable<UsedService> GetUsedServices(ITransformationExpressionContext context) => (Data as IDependencyInjectionObject)?.GetUsedServices(context) ?? [];
}

[SimpleManagedCodeExportImportFormat]
public sealed class CodeBehindExport<T> : BaseCodeBehindExport<T> where T : INamedTextTransformExportData
{
    /// <summary>
    /// The name is "CodeBehind" plus the item's name in Pascal case, passed through the Windows
    /// client file-name handler.
    /// </summary>
    public CodeBehindExport(T data) : base(data, WinClientNameHandler.Instance.FileName("CodeBehind" + data.Name.ToPascalCase()))
    {
    }
}

[JavaScriptExportImportFormat]
public sealed class JsCodeBehindExport<T> : BaseCodeBehindExport<T> where T : INamedTextTransformExportData
{
    /// <summary>
    /// Uses the same helper as the JavaScript import statement, so the file name and the import
    /// path stay in step.
    /// </summary>
    public JsCodeBehindExport(T data) : base(data, JsCodeBehindExportHelpers.GetCodeBehindFileName(data))
    {
    }
}
