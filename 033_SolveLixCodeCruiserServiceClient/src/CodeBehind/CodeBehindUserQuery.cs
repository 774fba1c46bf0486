/*
 * Holds one user row for an OData client: account name, email, description, build count, creation
 * date, activation and email-confirmation flags, and paid amount, keyed by an Int32 Id. Properties
 * read private backing fields and write through the base class's SetMemberAndMarkChanged with the
 * property name as a string. A protected copy constructor fills an instance from another
 * UserQuery, and a static factory makes a key-only stub.
 */
using System;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using Microsoft.OData.Client;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
	[Serializable]
	[Microsoft.OData.Client.KeyAttribute("Id")]
	[DebuggerDisplay("UserQuery {Id}")]
	[TypeDisplay(typeof(QueryResources))]
	public abstract class CodeBehindUserQuery: ClassicDataObject<System.Int32, UserQuery>
	{
        /// <summary>
        /// Creates a query stub by key.
        /// </summary>
        /// <param name="id">The unique identifier.</param>
        public static UserQuery CreateUserQuery(int id)
        {
			// Only Id is set. Strings stay null, Builds stays 0, both flags stay false,
			// PayedAmount stays 0m, and CreateDate holds default(DateTimeOffset).
			return new UserQuery() { Id = id };
		}
		#region ctors
		protected CodeBehindUserQuery() : base()
		{
		}

		/// <summary>
		/// Fields are assigned directly, so the setters and SetMemberAndMarkChanged do not run. Id
		/// is not assigned in this body. A new property needs a line here, or instances copied this
		/// way will hold its default.
		/// </summary>
		protected CodeBehindUserQuery(UserQuery origin) : base(origin)
		{
			this._accountName = origin._accountName;
			this._builds = origin._builds;
			this._createDate = origin._createDate;
			this._description = origin._description;
			this._eMail = origin._eMail;
			this._isDeactivated = origin._isDeactivated;
			this._isEmailConfirmed = origin._isEmailConfirmed;
			this._payedAmount = origin._payedAmount;
		}
		#endregion
		#region Properties

        /// <summary>
        /// The setter literal, the property name and the "UserQuery_&lt;Name&gt;" resource key on
        /// QueryResources must all change together on a rename.
        /// </summary>
        private System.String _accountName;
		/// <summary>
		/// "AccountName"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserQuery_AccountName")]
        public virtual System.String AccountName
        {
		    [DebuggerStepThrough]
		    get { return this._accountName; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._accountName, value, "AccountName"); }
        }

        /// <summary>
        /// Builds is a stored Int32 and is not counted from any build collection in this class; it
        /// is 0 until it is set.
        /// </summary>
        private System.Int32 _builds;
		/// <summary>
		/// "Builds"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserQuery_Builds")]
        public virtual System.Int32 Builds
        {
		    [DebuggerStepThrough]
		    get { return this._builds; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._builds, value, "Builds"); }
        }

        private System.DateTimeOffset _createDate;
		/// <summary>
		/// "CreateDate"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserQuery_CreateDate")]
        public virtual System.DateTimeOffset CreateDate
        {
		    [DebuggerStepThrough]
		    get { return this._createDate; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._createDate, value, "CreateDate"); }
        }

        private System.String _description;
		/// <summary>
		/// "Description"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserQuery_Description")]
        public virtual System.String Description
        {
		    [DebuggerStepThrough]
		    get { return this._description; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._description, value, "Description"); }
        }

        private System.String _eMail;
		/// <summary>
		/// "EMail"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserQuery_EMail")]
        public virtual System.String EMail
        {
		    [DebuggerStepThrough]
		    get { return this._eMail; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._eMail, value, "EMail"); }
        }

        /// <summary>
        /// The two flags are independent Booleans, and nothing here stops a deactivated user from
        /// also being marked as email-confirmed.
        /// </summary>
        private System.Boolean _isDeactivated;
		/// <summary>
		/// "IsDeactivated"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserQuery_IsDeactivated")]
        public virtual System.Boolean IsDeactivated
        {
		    [DebuggerStepThrough]
		    get { return this._isDeactivated; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._isDeactivated, value, "IsDeactivated"); }
        }

        private System.Boolean _isEmailConfirmed;
		/// <summary>
		/// "IsEmailConfirmed"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserQuery_IsEmailConfirmed")]
        public virtual System.Boolean IsEmailConfirmed
        {
		    [DebuggerStepThrough]
		    get { return this._isEmailConfirmed; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._isEmailConfirmed, value, "IsEmailConfirmed"); }
        }

        /// <summary>
        /// PayedAmount is a Decimal, so amounts keep exact base-10 fractions. It is 0m on a stub.
        /// </summary>
        private System.Decimal _payedAmount;
		/// <summary>
		/// "PayedAmount"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserQuery_PayedAmount")]
        public virtual System.Decimal PayedAmount
        {
		    [DebuggerStepThrough]
		    get { return this._payedAmount; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._payedAmount, value, "PayedAmount"); }
        }
		#endregion
	}
}
