/*
 * Maps bound members to control templates from an IControlSet and builds property controls from
 * them. GetControlTemplate picks one template from the member's data type key and falls back to
 * the text box. The GetTemplatesAvailable overloads narrow the set's ControlTemplates to those
 * allowed for a member, passing from a typed member to a data object property to a data type
 * handle. CreatePropertyControl pairs a chosen template with properties built by the control
 * properties service, and GetDefaultHeight gives the height to use for a template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    /// <summary>
    /// Control tempalte extensions
    /// </summary>
    public static class ControlTemplateExtensions
    {
        #region Extension Methods
        /// <summary>
        /// Creates property control from the template
        /// </summary>
        /// <param name="prop">Bindanle member</param>
        /// <returns>Property control</returns>
        public static PropertyControl CreatePropertyControl(this IControlTemplate controlTemplate, BindingMember prop, IControlPropertiesService controlProperties)
        {
            // The member is bound first, then SetGUIControl gets the template id with a fresh
            // properties object that the service builds for this template.
            PropertyControl result = new PropertyControl { Member = prop };
            result.SetGUIControl(controlTemplate.ControlTemplateId, controlProperties.CreateControlProperties(controlTemplate));
            return result;
        }

        /// <summary>
        /// Return height for the big control
        /// </summary>
        /// <param name="template">Template</param>
        /// <returns></returns>
        public static int GetDefaultHeight(this IControlTemplate template)
        {
            // Example: a big control with BigControlDefaultHeight 120 gives 120, while a big
            // control with 0 or any control that is not big gives 21.
            return template.IsBigControl && template.BigControlDefaultHeight != 0 ? template.BigControlDefaultHeight: 21;
        }

        /// <summary>
        /// Gets control template for the property
        /// </summary>
        /// <param name="controlSet"></param>
        /// <param name="member"></param>
        /// <param name="manager"></param>
        /// <returns></returns>
        public static IControlTemplate GetControlComboBoxTemplate(this IControlSet controlSet, ITypedMember member, IDataTypeManager manager)
        {
            // Member and manager are ignored, so every call returns the combobox template; on
            // CommonControlSet that lookup throws unless exactly one template is flagged as
            // combobox.
            return controlSet.ComboboxControl;
        }

        /// <summary>
        /// Gets control template for the property
        /// </summary>
        /// <param name="controlSet"></param>
        /// <param name="member"></param>
        /// <param name="manager"></param>
        /// <returns></returns>
        public static IControlTemplate GetControlTemplate(this IControlSet controlSet, ITypedMember member, IDataTypeManager manager)
        {

            // A null member gets the text box template instead of an exception; on
            // CommonControlSet that lookup returns null when no template is named "CcTextEditor".
            if (member == null)
            {
                return controlSet.TextBoxControl;
            }


            // The checks run in order and the first match wins, so each later branch only sees
            // keys not caught above.
            if (member.DataTypeKey == DataTypeGuids.Bool)
            {
                return controlSet.CheckControl;
            }

            if (member.DataTypeKey == DataTypeGuids.DateTime || member.DataTypeKey == DataTypeGuids.DateTimeOffset)
            {
                return controlSet.DateTimeControl ;
            }

            if (member.DataTypeKey == DataTypeGuids.FileData || member.DataTypeKey == DataTypeGuids.FileLink)
            {
                return controlSet.FileControl;
            }

            // All eleven integral and floating point keys listed here share the single numeric
            // template.
            if (member.DataTypeKey == DataTypeGuids.Byte ||
                member.DataTypeKey == DataTypeGuids.Decimal ||
                member.DataTypeKey == DataTypeGuids.Double ||
                member.DataTypeKey == DataTypeGuids.Float ||
                member.DataTypeKey == DataTypeGuids.Int ||
                member.DataTypeKey == DataTypeGuids.Long ||
                member.DataTypeKey == DataTypeGuids.SByte ||
                member.DataTypeKey == DataTypeGuids.Short ||
                member.DataTypeKey == DataTypeGuids.UInt ||
                member.DataTypeKey == DataTypeGuids.ULong ||
                member.DataTypeKey == DataTypeGuids.UShort)
            {
                return controlSet.NumericControl;
            }

            // Enum detection needs a manager, so with a null manager an enum-typed member falls
            // through to the text box. Enums prefer the status template and use the combobox only
            // when StatusControl yields null.
            if (manager != null && manager.IsEnum(member.DataTypeKey))
            {
                return controlSet.StatusControl ?? controlSet.ComboboxControl;
            }

            // Any other key, for example a string type, ends at the text box.
            return controlSet.TextBoxControl;
        }

        public static IReadOnlyList<IControlTemplate> GetTemplatesAvailable(this IControlSet controlSet, ITypedMember member, IDataTypeManager manager)
        {
            // Members that are not a DataObjectProperty go straight to the data type filter, while
            // properties go through the overload that checks their field type.
            DataObjectProperty prop = member as DataObjectProperty;
            if (prop == null)
            {
                return GetTemplatesAvailable(controlSet, member.GetDataType(manager));
            }
            return GetTemplatesAvailable(controlSet, prop, manager);
        }

        /// <summary>
        /// prop must be non-null. Only plain properties return a list here; every other field
        /// type throws ArgumentOutOfRangeException.
        /// </summary>
        public static IReadOnlyList<IControlTemplate> GetTemplatesAvailable(this IControlSet controlSet, DataObjectProperty prop, IDataTypeManager manager)
        {
            if (prop == null)
            {
                throw new ArgumentException("prop");
            }


            if (prop.FieldType == EntityFieldType.Plain)
            {
                return GetTemplatesAvailable(controlSet, prop.GetDataType(manager));
            }

            throw new ArgumentOutOfRangeException("prop", "Navigation properties not supported");
        }

        public static IReadOnlyList<IControlTemplate> GetTemplatesAvailable(this IControlSet controlSet, DataTypeHandle dataType)
        {
            // File link types get only uploader and link label templates; for example, a set
            // holding a text box, an uploader and a link label yields just the last two.
            if (dataType.IsFileLink())
            {
                return controlSet.ControlTemplates.Where(ct => ct.IsFileUploader || ct.IsLinkLabel).ToArray();
            }

            // Every other type gets the remaining templates minus grid, grid editor and tree ones,
            // so uploaders and link labels are offered only for file links. ToArray fixes the
            // filtered result as a list.
            return controlSet.ControlTemplates.Where(ct => !ct.IsGridControl && !ct.IsGridEditorControl && !ct.IsTreeControl && !ct.IsFileUploader && !ct.IsLinkLabel).ToArray();
        }
        #endregion
    }
}
