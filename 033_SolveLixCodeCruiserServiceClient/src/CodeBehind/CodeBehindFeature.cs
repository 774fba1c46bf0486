/*
 * Defines the editable fields of a feature: an Id from the ClassicDataObject base, an optional
 * Description and a required Name, both resolved for display through ObjectResources. The factory
 * sets only the key, the copy constructor copies both strings directly, and each setter reports
 * changes through SetMemberAndMarkChanged.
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
	using BusinessFramework.Client.Contracts.DataObjects.Validation;

	/// <summary>
	/// Busines Object representing Feature
	/// </summary>
	[Serializable]
	[DebuggerDisplay("Feature {Id}")]
	[TypeDisplay(typeof(ObjectResources))]
	[global::Microsoft.OData.Client.Key("Id")]
	public abstract class CodeBehindFeature : ClassicDataObject<System.Int32, Feature>
	{
		// Private members
		private System.String _description;
		/// <summary>
		/// Name carries a RequiredValidator attribute, while Description does not.
		/// </summary>
		private System.String _name;

		// Factory method
		public static global::SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.Feature CreateFeature(System.Int32 id)
		{
			// Returns the concrete Feature with only Id set; both strings start as null.
			return new global::SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.Feature()
			{
				Id = id
			};
		}

		protected CodeBehindFeature()
		{
		}

		protected CodeBehindFeature(Feature origin) : base(origin)
		{
			// Both strings are copied from origin directly, so neither setter runs and no change
			// is reported for them.
			this._description = origin._description;
			this._name = origin._name;
		}

		/// <summary>
		/// There are no comments for Description in the schema.
		/// </summary>
		[Display(Name = "Feature_Description", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		public virtual System.String Description
		{
			[DebuggerStepThrough]
		    get
			{
				return _description;
			}

			[DebuggerStepThrough]
			set
			{
				// Description has no RequiredValidator, so validation declared on this class does
				// not demand a value.
				SetMemberAndMarkChanged(ref _description, value, "Description");
			}
		}

		/// <summary>
		/// There are no comments for Name in the schema.
		/// </summary>
		[Display(Name = "Feature_Name", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "Feature_Name_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.String Name
		{
			[DebuggerStepThrough]
		    get
			{
				return _name;
			}

			[DebuggerStepThrough]
			set
			{
				// The literal must match the property name; the same pattern applies to every
				// setter in these types.
				SetMemberAndMarkChanged(ref _name, value, "Name");
			}
		}
	} // Class
} // Namespace
