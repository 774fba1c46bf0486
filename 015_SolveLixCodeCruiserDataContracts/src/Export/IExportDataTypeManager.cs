/*
 * Declares how export code turns data types, typed members, type keys and handles into type names
 * for generated code, gathers using directives for consumers, and gets or adds generic advanced
 * types.
 */
using System;
using System.Collections.Generic;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Export
{
    public interface IExportDataTypeManager
    {
        IDataTypeManager Manager { get; }

        string GetTypeCodeName(ITyped member);

        /// <summary>
        /// isCollection and isNullable default to false, so a call with only the type asks for the
        /// bare name.
        /// </summary>
        string GetTypeCodeName(IDataType dataType, bool isCollection = false, bool isNullable = false);

        string GetTypeCodeName(Guid dataTypeKey, bool isCollection = false, bool isNullable = false);

        string GetTypeCodeName(DataTypeHandle handle);

        IEnumerable<string> GetUsings(params IExportDataTypeConsumer[] consumers);

        IDataType GetOrAddAdvancedDataType(string name, params DataTypeHandle[] genericArgs);
    }
}
