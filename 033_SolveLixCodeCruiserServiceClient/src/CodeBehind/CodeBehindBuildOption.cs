/*
 * Base class for BuildOption, an OData client entity keyed by an int Id that holds one Name. That
 * Name is marked required, with its message and display name taken from ObjectResources. The
 * factory, the copy constructor and the tracked setter have the same pattern as the other
 * CodeBehind types.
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
    /// In the debugger, an instance with Id 3 shows as "BuildOption 3". Key("Id") marks Id as the
    /// OData entity key.
    /// </summary>
    [DebuggerDisplay("BuildOption {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Serializable]
    [Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindBuildOption : ClassicDataObject<int, BuildOption>
    {
        /// <summary>
        /// Creates a BuildOption whose required Name is still null. A caller must set Name before
        /// validation passes.
        /// </summary>
        public static BuildOption CreateBuildOption(int id)
        {
            var value = new BuildOption();
            value.Id = id;

            return value;
        }

        private string _name;

        // Constructors
        protected CodeBehindBuildOption()
        {
        }

        /// <summary>
        /// Used by BuildOption's private copy constructor: the base copies its state from origin,
        /// then _name is copied across.
        /// </summary>
        protected CodeBehindBuildOption(BuildOption origin) : base(origin)
        {
            _name = origin._name;
        }

        // Properties
        [Display(ResourceType = typeof(ObjectResources), Name = "BuildOption_Name")]
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "BuildOption_Name_RequiredMsg")]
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
                 // Null can be stored here; the RequiredValidator on Name only reports it when
                 // validation is run. The write goes through the inherited
                 // SetMemberAndMarkChanged.
                 SetMemberAndMarkChanged(ref _name, value);
            }
        }

    }
}
