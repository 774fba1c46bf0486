/*
 * Defines the editable fields of a build task stage, which has only an integer Id from the
 * ClassicDataObject base and a required Name. A copy constructor copies the name from another
 * BuildTaskStage, and the Name setter reports changes through SetMemberAndMarkChanged.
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
	/// Busines Object representing BuildTaskStage
	/// </summary>
	[Serializable]
	[DebuggerDisplay("BuildTaskStage {Id}")]
	[TypeDisplay(typeof(ObjectResources))]
	[global::Microsoft.OData.Client.Key("Id")]
	public abstract class CodeBehindBuildTaskStage : ClassicDataObject<System.Int32, BuildTaskStage>
	{
		// Private members
		private System.String _name;

		// Factory method
		public static global::SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildTaskStage CreateBuildTaskStage(System.Int32 id)
		{
			// Returns the concrete BuildTaskStage with only Id set; Name stays null until
			// assigned.
			return new global::SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildTaskStage()
			{
				Id = id
			};
		}

		protected CodeBehindBuildTaskStage()
		{
		}

		/// <summary>
		/// Copies the single field directly, so the Name setter and its change tracking are not
		/// invoked for the copied value.
		/// </summary>
		protected CodeBehindBuildTaskStage(BuildTaskStage origin) : base(origin)
		{
			this._name = origin._name;
		}

		/// <summary>
		/// There are no comments for Name in the schema.
		/// </summary>
		[Display(Name = "BuildTaskStage_Name", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTaskStage_Name_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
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
				// The string literal must match the property name for the change to be reported
				// under the right member.
				SetMemberAndMarkChanged(ref _name, value, "Name");
			}
		}
	} // Class
} // Namespace
