/*
 * Model properties that also carry a DataTypeDescriptor for the member's type.
 */
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common
{
    public interface ITypedMemberModelProperties : IModelProperties
    {
        DataTypeDescriptor DataTypeDescriptor { get; }
    }
}
