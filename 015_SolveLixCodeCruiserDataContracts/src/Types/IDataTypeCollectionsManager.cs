/*
 * Declares a contract that hands out sequences of DataTypeDescriptor, grouped by where a data type
 * may be used: action parameters and results, computed query properties, wizard and screen
 * parameters, enum bases, global context, custom type and external source properties. Fixed lists
 * are properties; lists that depend on field settings, the current custom type or a
 * DataTypeClasses filter come from methods.
 */
using System;
using System.Collections.Generic;

using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Contracts.Types
{
    public interface IDataTypeCollectionsManager
    {
        IEnumerable<DataTypeDescriptor> ActionImplementationParameterDataTypes { get; }
        IEnumerable<DataTypeDescriptor> ActionImplementationResultDataTypes { get; }
        IEnumerable<DataTypeDescriptor> ComputedDataQueryPropertyDataTypes { get; }
        IEnumerable<DataTypeDescriptor> WizardParameterDataTypes { get; }
        IEnumerable<DataTypeDescriptor> ScreenParameterDataTypes { get; }
        IEnumerable<DataTypeDescriptor> EnumTypeBaseDataTypes { get; }
        IEnumerable<DataTypeDescriptor> GlobalContextPropertyDataTypes { get; }
        IEnumerable<DataTypeDescriptor> CustomTypePropertyDataTypes { get; }
        IEnumerable<DataTypeDescriptor> PlainExternalSourceDataObjectPropertyDataTypes { get; }

        /// <summary>
        /// Unlike the properties above, this list depends on the given database field settings and
        /// an optional domain type Guid that callers may omit.
        /// </summary>
        IEnumerable<DataTypeDescriptor> GetPlainDataObjectPropertyDataTypes(IDatabaseFieldSettings databaseFieldSettings, Guid? ensureDomainType = null);
        IEnumerable<DataTypeDescriptor> GetCustomTypeBaseDataTypes(Guid currentCustomType);
        IEnumerable<DataTypeDescriptor> GetAll(DataTypeClasses classes);
        IEnumerable<DataTypeDescriptor> GetSingle(DataTypeClasses classes);
        IEnumerable<DataTypeDescriptor> GetCollection(DataTypeClasses classes);
    }
}
