/*
 * Holds the six editable values of a SysPermission client object on top of ClassicDataObject,
 * which supplies the Int32 Id. The class is abstract, so instances come from CreateSysPermission
 * or from the concrete SysPermission type named in the generic argument. Each property reads its
 * backing field directly but writes it only by passing the field by reference, the new value and
 * the property's own name to SetMemberAndMarkChanged. The copy constructor copies every field
 * declared here after base(origin) has run, so any field added later must also be copied there.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// Base class containing all members and implementation parts not stored in another partial class (T4 generated).
    /// </summary>
    [Serializable]
    [DebuggerDisplay("SysPermission {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindSysPermission: ClassicDataObject<Int32, SysPermission>
    {

        #region Fields

        /// <summary>
        /// Backing fields; within this class each is assigned only by its property setter or by the
        /// copy constructor.
        /// </summary>
        private string _codeName;
        private string _description;
        private string _displayName;
        private Guid _guid;
        private Int32 _objectId;
        private Byte _type;

        #endregion

        #region Constructors

        /// <summary>
        /// The object initializer assigns Id after the constructors have run, so no constructor
        /// sees the id. This class's parameterless constructor sets none of its own fields, which
        /// leaves ObjectId and Type at 0 and Guid at Guid.Empty.
        /// </summary>
        public static new SysPermission CreateSysPermission(Int32 id)
        {
            return new SysPermission() {Id = id};
        }
        protected CodeBehindSysPermission()
            : base()
        {
        }

        protected CodeBehindSysPermission(SysPermission origin)
            : base(origin)
        {
            // The fields are copied one by one. Strings cannot be changed in place, and Guid,
            // Int32 and Byte are copied by value, so a later setter call on either object does not
            // alter the other's fields.
            _codeName = origin._codeName;
            _description = origin._description;
            _displayName = origin._displayName;
            _guid = origin._guid;
            _objectId = origin._objectId;
            _type = origin._type;
        }
        #endregion
        #region Properties

        /// <summary>
        /// With ResourceType set, DisplayAttribute looks up the Name key as a static property of
        /// ObjectResources to get the localized label, and the required-message text comes from the
        /// key given here.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "SysPermission_CodeName_RequiredMsg")]
        [Display(ResourceType=typeof(ObjectResources), Name="SysPermission_CodeName")]
       public virtual string CodeName
        {
            // DebuggerStepThrough on each accessor makes the debugger step over these one-line
            // bodies.
            [DebuggerStepThrough]
            get { return _codeName; }
            // The literal "CodeName" matches the property name; renaming the property without
            // changing this string leaves the two different.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _codeName, value, "CodeName"); }
        }

        [Display(ResourceType=typeof(ObjectResources), Name="SysPermission_Description")]
       public virtual string Description
        {
            [DebuggerStepThrough]
            get { return _description; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _description, value, "Description"); }
        }

        [Display(ResourceType=typeof(ObjectResources), Name="SysPermission_DisplayName")]
       public virtual string DisplayName
        {
            [DebuggerStepThrough]
            get { return _displayName; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _displayName, value, "DisplayName"); }
        }

        /// <summary>
        /// Guid is a value type, so this property never holds null; an unset Guid reads Guid.Empty.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "SysPermission_Guid_RequiredMsg")]
        [Display(ResourceType=typeof(ObjectResources), Name="SysPermission_Guid")]
       public virtual Guid Guid
        {
            [DebuggerStepThrough]
            get { return _guid; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _guid, value, "Guid");}
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "SysPermission_ObjectId_RequiredMsg")]
        [Display(ResourceType=typeof(ObjectResources), Name="SysPermission_ObjectId")]
       public virtual Int32 ObjectId
        {
            [DebuggerStepThrough]
            get { return _objectId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _objectId, value, "ObjectId");}
        }

        /// <summary>
        /// Stored as a Byte, so only 0 through 255 fit; a wider integer value must be narrowed
        /// before it can be assigned.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "SysPermission_Type_RequiredMsg")]
        [Display(ResourceType=typeof(ObjectResources), Name="SysPermission_Type")]
       public virtual Byte Type
        {
            [DebuggerStepThrough]
            get { return _type; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _type, value, "Type");}
        }


        #endregion
    }
}
