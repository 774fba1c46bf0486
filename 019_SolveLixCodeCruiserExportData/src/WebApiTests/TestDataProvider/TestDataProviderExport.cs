/*
 * Exports a test-data provider for one wizard, named by the wizard code name plus "DataProvider".
 * GetFieldInitialization turns one entity field into a generated C# statement that fills that
 * field of obj. A non-nullable plain field gets a random value of a matching type, and a nullable
 * DateTime field gets its own value truncated. Any other case gives an empty string, which a
 * template can treat as "no statement".
 */
using System;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Export.Data.WebApiTests.TestDataProvider
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class TestDataProviderExport : WizardBasedTestExport
    {
        public TestDataProviderExport(Wizard wizard)
            : base(wizard, $"{wizard.CodeName}DataProvider")
        {
        }


        public string GetFieldInitialization(IEntityField entityField, IExportDataTypeManager dataTypeManager)
        {
            // Stays empty unless one of the branches below sets it; an empty value makes the
            // method return an empty string.
            string value = "";

            // Fields that are not plain, such as navigation fields, skip every branch and produce
            // no statement.
            if(entityField.FieldType == EntityFieldType.Plain)
            {
                // A plain field that is not a PlainDataObjectProperty also produces nothing,
                // because the database mapping below is available only on that type.
                if(entityField is PlainDataObjectProperty plainValue)
                {
                    // The type is looked up by its Guid so it can be compared with the known
                    // DataTypeGuids.
                    Guid innerType = dataTypeManager.Manager.GetDataType(entityField.DataTypeKey).Guid;

                    // Non-nullable fields get a random value. Nullable fields are left alone
                    // unless they are DateTime.
                    if(!entityField.GetDataType(dataTypeManager.Manager).IsNullable)
                    {

                        if(innerType == DataTypeGuids.String)
                        {
                            // Uses the mapped length, or 24 when no length is mapped. For example,
                            // a Name field mapped to length 50 gives "obj.Name =
                            // Helpers.GetRandomString(50);".
                            int? length = plainValue.DatabaseMapping.HasLength ? plainValue.DatabaseMapping.Length : 24;
                            value = $"Helpers.GetRandomString({length})";
                        }
                        else if(innerType == DataTypeGuids.Int ||
                                innerType == DataTypeGuids.UInt ||
                                innerType == DataTypeGuids.Long ||
                                innerType == DataTypeGuids.ULong)
                        {
                            // Signed and unsigned int and long all use the same generator.
                            value = $"Helpers.GetRandomInt()";
                        }
                        else if(innerType == DataTypeGuids.Decimal)
                        {
                            value = $"Helpers.GetRandomDecimal()";
                        }
                        else if(innerType == DataTypeGuids.Byte ||
                                innerType == DataTypeGuids.SByte)
                        {
                            value = $"Helpers.GetRandomByte()";
                        }
                        else if(innerType == DataTypeGuids.Short ||
                                innerType == DataTypeGuids.UShort)
                        {
                            value = $"Helpers.GetRandomShort()";
                        }
                        else if(innerType == DataTypeGuids.DateTime)
                        {
                            // DateTime values are truncated to SQL DateTime; DateTimeOffset below
                            // is not.
                            value = $"Helpers.GetRandomDate(DateTime.Now, DateTime.Now.AddDays(1)).TruncateToSqlDateTime()";
                        }
                        else if(innerType == DataTypeGuids.DateTimeOffset)
                        {
                            value = $"Helpers.GetRandomDate(DateTime.Now, DateTime.Now.AddDays(1))";
                        }
                        else if(innerType == DataTypeGuids.Double ||
                                innerType == DataTypeGuids.Float)
                        {
                            // Double and float share one generator. Types not listed, such as bool
                            // or Guid, leave value empty and produce no statement.
                            value = $"Helpers.GetRandomFloat()";
                        }
                    }
                    else
                    {
                        if(innerType == DataTypeGuids.DateTime)
                        {
                            // The field keeps its current value and is only truncated; for
                            // example, "obj.Created = obj.Created.TruncateToSqlDateTime();".
                            value = $"obj.{entityField.Name}.TruncateToSqlDateTime()";
                        }
                    }
                }
            }

            if(!string.IsNullOrEmpty(value))
            {
                return $"obj.{entityField.Name} = {value};";
            }

            return string.Empty;
        }
    }
}
