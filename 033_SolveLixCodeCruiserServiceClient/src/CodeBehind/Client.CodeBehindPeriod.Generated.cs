/*
 * Supplies the abstract base for Period, a client data object keyed by an int Id for the OData
 * client, holding three whole-number counts (Days, Months, Years) and a string Name. An instance
 * gets its values in one of three ways. CreatePeriod builds a Period and sets only its Id. The
 * copy constructor lets the base class copy its own state, then copies the four fields here
 * straight across. Each property setter hands the write, with the property's name, to the
 * inherited SetMemberAndMarkChanged. Display labels and required-value messages are looked up by
 * key in ObjectResources.
 */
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
    ///         Period
    ///     </para>
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [DebuggerDisplay("Period {Id}")]
    [Serializable]
    [TypeDisplay(typeof(Properties.ObjectResources))]
    public abstract class CodeBehindPeriod : ClassicDataObject<int, Period>
    {
        #region Static Factory Methods

        /// <summary>
        ///     Create an instance of Period
        /// </summary>
        public static Period CreatePeriod(int id)
        {
            // The object initializer runs after Period's parameterless constructor.
            // CreatePeriod(7) yields a Period with Id 7, while Days, Months, Years and Name keep
            // what that constructor left, by default 0, 0, 0 and null.
            return new Period { Id = id };
        }

        #endregion
        #region Constructors

        /// <summary>
        ///		Empty constructor;
        ///		Creates new instance without a reference to origin;
        ///		for internal usage only;
        /// </summary>
        protected CodeBehindPeriod()
        {
        }

        /// <summary>
        ///		Copy constructor; copies the fields of <paramref name="origin"/>;
        /// </summary>
        /// <param name="origin">An origin of copy; must not be null</param>
        protected CodeBehindPeriod(Period origin)
            : base(origin)
        {
            // Fields are assigned directly rather than through the setters, so
            // SetMemberAndMarkChanged is not called for them. A null origin throws no later than
            // the first field read. Name is shared by reference, which is harmless because strings
            // cannot change.
            var @other = origin;
            this._days = @other._days;
            this._months = @other._months;
            this._name = @other._name;
            this._years = @other._years;
        }

        #endregion
    
        private int _days;
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "Period_Days_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Period_Days")]
        public virtual int Days
        {
            // DebuggerStepThrough makes the debugger step over these accessors instead of into
            // them; every property below repeats the pattern.
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _days;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The field goes by ref so the base helper can write it. The name literal is not
                // tied to the property by the compiler, so renaming the property means editing
                // this string by hand.
                SetMemberAndMarkChanged(ref _days, value, "Days");
            }
        }

        private int _months;
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "Period_Months_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Period_Months")]
        public virtual int Months
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _months;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _months, value, "Months");
            }
        }

        /// <summary>
        /// A string, so unlike the three int counts it can be null; it starts null unless a
        /// constructor or the setter assigns it.
        /// </summary>
        private string _name;
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "Period_Name_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Period_Name")]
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

        private int _years;
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "Period_Years_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Period_Years")]
        public virtual int Years
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _years;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _years, value, "Years");
            }
        }
    }
}
