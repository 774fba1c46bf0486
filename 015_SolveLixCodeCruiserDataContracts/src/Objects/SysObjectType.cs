/*
 * System object kinds stored in a byte, numbered from 0 for None to 10 for
 * ExternalSourceDataObjectProperty.
 */
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Objects
{
    public enum SysObjectType : byte
    {
        None = 0,
        Entity,
        Query,
        EntityField,
        QueryField,
        Action,
        CreateAction,
        UpdateAction,
        DeleteAction,
        ExternalSourceDataObject,
        ExternalSourceDataObjectProperty
    }
}
