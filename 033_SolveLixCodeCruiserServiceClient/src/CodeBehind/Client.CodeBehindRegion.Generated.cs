using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using Microsoft.OData.Client;
using Newtonsoft.Json;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    ///     <para>
    ///         Region
    ///     </para>
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [DebuggerDisplay("Region {Id}")]
    [Serializable]
    [TypeDisplay(typeof(Properties.ObjectResources))]
    public abstract class CodeBehindRegion : ClassicDataObject<int, Region>
    {
        #region Static Factory Methods

        /// <summary>
        ///     Create an instance of Region
        /// </summary>
        public static Region CreateRegion(int id)
        {
            // Only the key is set; Name stays null and fails its required check until it is
            // assigned.
            return new Region { Id = id };
        }

        #endregion
        #region Constructors

        /// <summary>
        ///		Empty constructor;
        ///		Creates new instance without a reference to origin;
        ///		for internal usage only;
        /// </summary>
        protected CodeBehindRegion()
        {
        }

        /// <summary>
        ///		Copy constructor; copies the fields of <paramref name="origin"/>;
        /// </summary>
        /// <param name="origin">An origin of copy; must not be null</param>
        protected CodeBehindRegion(Region origin)
            : base(origin)
        {
            // Name is the only field copied; the setter is bypassed, so the copy has no changes
            // marked.
            var @other = origin;
            this._name = @other._name;
        }

        #endregion
    
        private string _name;
		/// <summary>
		/// Name is the only field of Region and the only one that is required.
		/// </summary>
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "Region_Name_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Region_Name")]
        public virtual string Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _name;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _name, value, "Name");
            }
        }
    }
}
