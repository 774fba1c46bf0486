/*
 * Holds the identity and display data of a CUD action as a plain ISysObject. Everything except
 * Description comes in through the constructor, and the security, default-display-name and
 * permission-holder members all answer null.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.CUD;

public sealed class CUDAction : ISysObject
{
    public CUDAction(SysObjectType type, Guid guid, string codeName, string displayName, bool isSystem)
    {
        Type = type;
        Guid = guid;
        CodeName = codeName;
        DisplayName = displayName;
        IsSystem = isSystem;
    }

    #region Implementation of ICodeObject

    public SysObjectType Type { get; }

    /// <summary>
    /// Guid and DisplayName can be reassigned after construction. Type, CodeName and IsSystem are
    /// fixed once the constructor has run.
    /// </summary>
    public Guid Guid { get; set; }

    public string CodeName { get; }

    public string DisplayName { get; set; }

    /// <summary>
    /// The constructor does not set this, so it stays null until a caller assigns it.
    /// </summary>
    public string Description { get; set; }

    public bool IsSystem { get; }

    #endregion

    #region Implementation of ISecured

    ISecurityObject ISecured.Security => null;

    #endregion

    #region Implementation of IDisplayedObject

    string IDisplayedObject.GetDefaultDisplayName() => null;

    #endregion

    #region Implementation of ISystem

    /// <summary>
    /// Nothing assigns this getter-only property, so it always reads false.
    /// </summary>
    public bool IsSystemHidden { get; }

    #endregion

    public IPermissionHolder ResolvePermissionHolder(SecurityPermission permission) => null;
}
