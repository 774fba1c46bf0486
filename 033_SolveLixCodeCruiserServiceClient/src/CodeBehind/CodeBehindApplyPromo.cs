/*
 * Base class for ApplyPromo, an OData client entity keyed by an int Id that carries one Name
 * string. The static factory sets Id on a new ApplyPromo. The copy constructor copies Name for
 * Clone in the sealed subclass, and the setter routes changes through the inherited change
 * tracking.
 */
using System;
using System.ComponentModel.DataAnnotations;

using System.Diagnostics;
using Microsoft.OData.Client;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// DebuggerDisplay shows instances as "ApplyPromo 5" for Id 5. Key("Id") tells the OData client
    /// which property identifies the entity.
    /// </summary>
    [DebuggerDisplay("ApplyPromo {Id}")]
    [TypeDisplay(typeof(QueryResources))]
    [Serializable]
    [Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindApplyPromo : ClassicDataObject<int, ApplyPromo>
    {
        /// <summary>
        /// Only Id is set; Name stays null until it is assigned.
        /// </summary>
        public static ApplyPromo CreateApplyPromo(int id)
        {
            var value = new ApplyPromo();
            value.Id = id;

            return value;
        }

        /// <summary>
        /// Backing field read by Name and copied by the copy constructor.
        /// </summary>
        private string _name;

        // Constructors
        protected CodeBehindApplyPromo()
        {
        }

        /// <summary>
        /// The base constructor runs first with origin, then _name is copied. The string reference
        /// is shared, which is harmless because strings are immutable.
        /// </summary>
        protected CodeBehindApplyPromo(ApplyPromo origin) : base(origin)
        {
            _name = origin._name;
        }

        // Properties
        [Display(ResourceType = typeof(QueryResources), Name = "ApplyPromo_Name")]
        public virtual string Name
        {
            [DebuggerStepThrough]
            get
            {
                return _name;
            }
            [DebuggerStepThrough]
            set
            {
                 // Goes through the inherited SetMemberAndMarkChanged rather than a plain
                 // assignment, so the base class sees every write.
                 SetMemberAndMarkChanged(ref _name, value);
            }
        }

    }
}
