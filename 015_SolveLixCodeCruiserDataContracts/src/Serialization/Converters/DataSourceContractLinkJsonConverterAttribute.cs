/*
 * Attribute that serializes an IDataSource reference as its name through
 * TreeModelItemLinkConverter.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

public class DataSourceContractLinkJsonConverterAttribute :
    TreeModelItemLinkJsonConverterAttribute<IDataSource>
{
}
