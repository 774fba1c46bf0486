/*
 * Attribute that serializes an IDataObject reference as its name through
 * TreeModelItemLinkConverter.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

public class DataObjectContractLinkJsonConverterAttribute :
    TreeModelItemLinkJsonConverterAttribute<IDataObject>
{
}
