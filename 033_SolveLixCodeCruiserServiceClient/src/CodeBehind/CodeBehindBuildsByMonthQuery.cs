/*
 * Holds one row of a per-month build count: a year and month, text forms of both, and counts of
 * payed and unpayed builds. Unlike the entity types, its Display names resolve against
 * QueryResources, and none of its properties carries a RequiredValidator. It has no file links and
 * does not implement IFileLinkContainer. Values are changed through setters that call
 * SetMemberAndMarkChanged, and copied from another row through the copy constructor.
 */
#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.Diagnostics;
	using SolveLix.CodeCruiser.Service.Client.Contracts;
	using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
	using BusinessFramework.Client.Contracts.DataObjects;
	using BusinessFramework.Client.Contracts.DataObjects.Attributes;

	/// <summary>
	/// Busines Object representing BuildsByMonthQuery
	/// </summary>
	[Serializable]
	[DebuggerDisplay("BuildsByMonthQuery {Id}")]
	[TypeDisplay(typeof(QueryResources))]
	[global::Microsoft.OData.Client.Key("Id")]
	public abstract class CodeBehindBuildsByMonthQuery : ClassicDataObject<System.Int32, BuildsByMonthQuery>
	{
		// Private members
		private System.Int32 _month;
		/// <summary>
		/// MonthName and YearMonth are stored strings, not computed from Month and Year; keeping
		/// them consistent is up to whoever sets them.
		/// </summary>
		private System.String _monthName;
		/// <summary>
		/// Two separate counters; no total is stored or computed here, so a caller wanting one adds
		/// PayedBuilds and UnpayedBuilds itself.
		/// </summary>
		private System.Int32 _payedBuilds;
		private System.Int32 _unpayedBuilds;
		private System.Int32 _year;
		private System.String _yearMonth;

		// Factory method
		public static global::SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildsByMonthQuery CreateBuildsByMonthQuery(System.Int32 id)
		{
			// Creates the concrete BuildsByMonthQuery with only Id set; every count and the year
			// and month start at 0.
			return new global::SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildsByMonthQuery()
			{
				Id = id
			};
		}

		protected CodeBehindBuildsByMonthQuery()
		{
		}

		/// <summary>
		/// Copies all six fields directly, skipping the setters and therefore
		/// SetMemberAndMarkChanged.
		/// </summary>
		protected CodeBehindBuildsByMonthQuery(BuildsByMonthQuery origin) : base(origin)
		{
			this._month = origin._month;
			this._monthName = origin._monthName;
			this._payedBuilds = origin._payedBuilds;
			this._unpayedBuilds = origin._unpayedBuilds;
			this._year = origin._year;
			this._yearMonth = origin._yearMonth;
		}

		/// <summary>
		/// There are no comments for Month in the schema.
		/// </summary>
		[Display(Name = "BuildsByMonthQuery_Month", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources))]
		public virtual System.Int32 Month
		{
			[DebuggerStepThrough]
		    get
			{
				return _month;
			}

			[DebuggerStepThrough]
			set
			{
				// Any Int32 is accepted; nothing in this class restricts Month to 1 through 12.
				SetMemberAndMarkChanged(ref _month, value, "Month");
			}
		}

		/// <summary>
		/// There are no comments for MonthName in the schema.
		/// </summary>
		[Display(Name = "BuildsByMonthQuery_MonthName", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources))]
		public virtual System.String MonthName
		{
			[DebuggerStepThrough]
		    get
			{
				return _monthName;
			}

			[DebuggerStepThrough]
			set
			{
				// Setting MonthName does not update Month or YearMonth; each field changes only
				// through its own setter.
				SetMemberAndMarkChanged(ref _monthName, value, "MonthName");
			}
		}

		/// <summary>
		/// There are no comments for PayedBuilds in the schema.
		/// </summary>
		[Display(Name = "BuildsByMonthQuery_PayedBuilds", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources))]
		public virtual System.Int32 PayedBuilds
		{
			[DebuggerStepThrough]
		    get
			{
				return _payedBuilds;
			}

			[DebuggerStepThrough]
			set
			{
				// No check for negative values is made here; the count is stored as given.
				SetMemberAndMarkChanged(ref _payedBuilds, value, "PayedBuilds");
			}
		}

		/// <summary>
		/// There are no comments for UnpayedBuilds in the schema.
		/// </summary>
		[Display(Name = "BuildsByMonthQuery_UnpayedBuilds", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources))]
		public virtual System.Int32 UnpayedBuilds
		{
			[DebuggerStepThrough]
		    get
			{
				return _unpayedBuilds;
			}

			[DebuggerStepThrough]
			set
			{
				SetMemberAndMarkChanged(ref _unpayedBuilds, value, "UnpayedBuilds");
			}
		}

		/// <summary>
		/// There are no comments for Year in the schema.
		/// </summary>
		[Display(Name = "BuildsByMonthQuery_Year", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources))]
		public virtual System.Int32 Year
		{
			[DebuggerStepThrough]
		    get
			{
				return _year;
			}

			[DebuggerStepThrough]
			set
			{
				// Year, like Month, is accepted without any range check in this class.
				SetMemberAndMarkChanged(ref _year, value, "Year");
			}
		}

		/// <summary>
		/// There are no comments for YearMonth in the schema.
		/// </summary>
		[Display(Name = "BuildsByMonthQuery_YearMonth", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources))]
		public virtual System.String YearMonth
		{
			[DebuggerStepThrough]
		    get
			{
				return _yearMonth;
			}

			[DebuggerStepThrough]
			set
			{
				// YearMonth is an independent string field; changing Year or Month leaves it as it
				// was.
				SetMemberAndMarkChanged(ref _yearMonth, value, "YearMonth");
			}
		}
	} // Class
} // Namespace
