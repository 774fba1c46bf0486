/*
 * A system object combining the mapped, code, displayed, secured and system contracts, tagged with
 * a SysObjectType.
 */
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Objects
{
    public interface ISysObject : IDbMappedObject, ICodeObject, IDisplayedObject, ISecured, ISystem
    {
        SysObjectType Type { get; }
    }
}
