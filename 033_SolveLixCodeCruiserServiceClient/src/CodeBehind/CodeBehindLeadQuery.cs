/*
 * Holds the editable fields of a lead form record on the client, keyed by an int Id: contact
 * strings, six numbered bool flags and a subscribe flag. The static CreateLeadQuery factory builds
 * a concrete LeadQuery with only its key set. The protected copy constructor clones every field
 * from another instance. Each property setter hands its backing field to the base class's
 * SetMemberAndMarkChanged, together with the property name. The concrete LeadQuery must derive
 * from this abstract class, since the copy constructor reads its private fields; display names
 * come from QueryResources, and no property carries a required validator.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;
using DisplayAttribute = System.ComponentModel.DataAnnotations.DisplayAttribute;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// Объект для поиска - Обратная связь (запрос для сайта)
    /// </summary>
    [Serializable]
    [DebuggerDisplay("LeadQuery {Id}")]
    [TypeDisplay(typeof(QueryResources))]
    [Key("Id")]
    public abstract class CodeBehindLeadQuery: ClassicDataObject<int,LeadQuery>
    {
    
        #region Fields
        
        /// <summary>
        /// Flags default to false and strings to null until set. The three identity flags and the
        /// three purpose flags are separate fields, so nothing here limits a group to one choice:
        /// any mix, including all false, is stored as given.
        /// </summary>
        private bool _identity1;
        private bool _identity2;
        private bool _identity3;
        private bool _purpose1;
        private bool _purpose2;
        private bool _purpose3;
        private bool _subscribe;
        private string _firstName;
        private string _lastName;
        private string _phone;
        private string _email;
        private string _comment;
        private string _company;
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Конструктор, задающий идентификатор сущности
        /// </summary>
        /// <param name="id">Идентификатор сущности</param>
        public static LeadQuery CreateLeadQuery(int id)
        {
            // Only Id is assigned, through the base-class property, so every other field keeps its
            // default: false for the flags and null for the strings. The object initializer needs
            // LeadQuery to have an accessible parameterless constructor.
            return new LeadQuery
                    {
                        Id = id
                    };
        }

        /// <summary>
        /// Конструктор по умолчанию (для клонирования).
        /// </summary>
        protected CodeBehindLeadQuery() {}

        /// <summary>
        /// Конструктор копий.
        /// </summary>
        /// <param name="origin">Объект, на основе которого производится копирование.</param>
        protected CodeBehindLeadQuery(LeadQuery origin)
            : base(origin)
        {
            // Fields are copied directly rather than through the properties, so
            // SetMemberAndMarkChanged is not called for them during cloning. A field added to this
            // class must also get a line here, or copies will carry its default value instead. The
            // strings share references with origin, which is harmless because strings are
            // immutable.
            _identity1 = origin._identity1;
            _identity2 = origin._identity2;
            _identity3 = origin._identity3;
            _purpose1 = origin._purpose1;
            _purpose2 = origin._purpose2;
            _purpose3 = origin._purpose3;
            _subscribe = origin._subscribe;
            _firstName = origin._firstName;
            _lastName = origin._lastName;
            _phone = origin._phone;
            _email = origin._email;
            _comment = origin._comment;
            _company = origin._company;
        }
        
        #endregion
    
        #region Properties
        
        /// <summary>
        /// Name here is a key looked up in QueryResources, so that key must exist there for the
        /// localized label to resolve; the same pattern repeats on every property below.
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Comment")]
        public virtual string Comment
        {
            // DebuggerStepThrough makes the debugger step over these trivial accessors instead of
            // stopping in them.
            [DebuggerStepThrough]
            get {return _comment;}
            // The field is passed by ref so the base method can assign it, and the name is a plain
            // string literal. Renaming the property does not update the literal, so both must be
            // changed together.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _comment, value, "Comment"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Company")]
        public virtual string Company
        {
            [DebuggerStepThrough]
            get {return _company;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _company, value, "Company"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Email")]
        public virtual string Email
        {
            [DebuggerStepThrough]
            get {return _email;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _email, value, "Email"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_FirstName")]
        public virtual string FirstName
        {
            [DebuggerStepThrough]
            get {return _firstName;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _firstName, value, "FirstName"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Identity1")]
        public virtual bool Identity1
        {
            [DebuggerStepThrough]
            get {return _identity1;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _identity1, value, "Identity1"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Identity2")]
        public virtual bool Identity2
        {
            [DebuggerStepThrough]
            get {return _identity2;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _identity2, value, "Identity2"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Identity3")]
        public virtual bool Identity3
        {
            [DebuggerStepThrough]
            get {return _identity3;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _identity3, value, "Identity3"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_LastName")]
        public virtual string LastName
        {
            [DebuggerStepThrough]
            get {return _lastName;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _lastName, value, "LastName"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Phone")]
        public virtual string Phone
        {
            [DebuggerStepThrough]
            get {return _phone;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _phone, value, "Phone"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Purpose1")]
        public virtual bool Purpose1
        {
            [DebuggerStepThrough]
            get {return _purpose1;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _purpose1, value, "Purpose1"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Purpose2")]
        public virtual bool Purpose2
        {
            [DebuggerStepThrough]
            get {return _purpose2;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _purpose2, value, "Purpose2"); }
        }
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Purpose3")]
        public virtual bool Purpose3
        {
            [DebuggerStepThrough]
            get {return _purpose3;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _purpose3, value, "Purpose3"); }
        }
        /// <summary>
        /// Like the other flags, Subscribe is a non-nullable bool, so an unset value cannot be told
        /// apart from an explicit false.
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="LeadQuery_Subscribe")]
        public virtual bool Subscribe
        {
            [DebuggerStepThrough]
            get {return _subscribe;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _subscribe, value, "Subscribe"); }
        }

        #endregion
        
    }
}
