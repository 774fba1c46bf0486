/*
 * Maps a data type key, a typed member or a screen block property to a coarse field type label
 * such as Integer, Float or String, through one shared instance. Every overload ends in the Guid
 * overload, which looks up the CLR type and sorts it by TypeCode. The manager overload first swaps
 * an enum for its base data type.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    /// <summary>
    ///    Provides a GUI Settings Context
    ///    Prevents the need for a static helper class.
    /// </summary>
    public sealed class GuiSettingsContext : IGuiSettingsContext
    {
        /// <summary>
        /// The private constructor leaves Instance as the only object of this class.
        /// </summary>
        private GuiSettingsContext()
        {
        }

        /// <summary>
        ///     <see cref="IGuiSettingsContext.Instance"/>
        /// </summary>
        public static readonly IGuiSettingsContext Instance = new GuiSettingsContext();

        /// <summary>
        /// <see cref="IGuiSettingsContext.GetFieldDataType(System.Guid)"/>
        /// </summary>
        public string GetFieldDataType(Guid dataTypeKey)
        {
            var dataType = DataTypeExtensions.GetClrDataType(dataTypeKey);

            // A key with no known CLR data type gives None rather than an error.
            if (dataType == null)
                return "None";
            
            var type = dataType.ClrType;

            // Every integral width, signed or unsigned, collapses to Integer, so a UInt16 key
            // gives the same label as an Int64 key; Char is grouped with String.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return "Integer";

                case TypeCode.Decimal:
                    return "Decimal";

                case TypeCode.Single:
                case TypeCode.Double:
                    return "Float";

                case TypeCode.Boolean:
                    return "Bool";

                case TypeCode.DateTime:
                    return "DateTime";

                case TypeCode.Char:
                case TypeCode.String:
                    return "String";

                // byte[], DateTimeOffset and Guid report TypeCode.Object, so they are told apart
                // by comparing the type itself; any other object type is None.
                case TypeCode.Object:

                    if (type == typeof(byte[]))
                        return "Image";

                    if (type == typeof (DateTimeOffset))
                        return "DateTimeOffset";
                    if (type == typeof (Guid))
                        return "Guid";

                    return "None";
            }

            return "None";
        }

        /// <summary>
        /// <see cref="IGuiSettingsContext.GetFieldDataType(ITypedMember)"/>
        /// </summary>
        public string GetFieldDataType(ITypedMember field)
        {
            // A null field gives Unknown, which differs from the None returned for a key with no
            // CLR type.
            return field == null ? "Unknown" : GetFieldDataType(field.DataTypeKey);
        }

        /// <summary>
        /// <see cref="IGuiSettingsContext.GetFieldDataType(ITypedMember, IDataTypeManager)"/>
        /// </summary>
        public string GetFieldDataType(ITypedMember field, IDataTypeManager typesManager)
        {
            if (field == null)
                return "Unknown";

            // With a manager, an enum field is labelled by its base data type, so an enum stored
            // as Int32 gives Integer; without a manager, or for an empty or non-enum handle, the
            // field's own key is used.
            if (typesManager != null)
            {
                var handle = field.GetDataType(typesManager);
                if (handle.Guid != Guid.Empty)
                {
                    var dataType = typesManager.GetDataType(handle.Guid);
                    if (dataType.IsEnum())
                    {
                        var enumType = (EnumDataType) dataType;
                        var baseDataType = enumType.Enum.BaseDataTypeKey;
                        return GetFieldDataType(baseDataType);
                    }
                }
            }
            return GetFieldDataType(field.DataTypeKey);
        }

        /// <summary>
        /// <see cref="IGuiSettingsContext.GetFieldDataType(IScreenBlockProperty)"/>
        /// </summary>
        public string GetFieldDataType(IScreenBlockProperty property)
        {
            // property itself must not be null, since EntityProperty is read from it; a null
            // EntityProperty gives Unknown.
            return GetFieldDataType(property.EntityProperty);
        }
    }
}
