/*
 * Base business object for an operation lock that is identified by its operation name and context
 * instead of a numeric Id. The copy constructor takes both fields from an origin. Both properties
 * are required by validation and mark the object changed when set. GetKey builds the composite
 * SysOperationLockKey from the two fields. A null operation name marks a lock as new: MarkNew
 * clears both fields, and IsNew tests only the name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using SolveLix.CodeCruiser.Service.Contracts.DataObjects;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
	/// <summary>
	/// A lock on an operation; it has no Id and is keyed by OperationName and OperationContext.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("SysOperationLock {OperationName} {OperationContext}")]
	[TypeDisplay(typeof(ObjectResources))]
	public abstract class CodeBehindSysOperationLock : AbstractDataObject<SysOperationLockKey, SysOperationLock>
	{
		private string _operationName;
		private string _operationContext;

		protected CodeBehindSysOperationLock()
		{
		}

		protected CodeBehindSysOperationLock(SysOperationLock origin) : base(origin)
		{
			_operationName = origin._operationName;
			_operationContext = origin._operationContext;
		}

		[RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "SysOperationLock_OperationName_RequiredMsg")]
		[Display(ResourceType = typeof(ObjectResources), Name = "SysOperationLock_OperationName")]
		public virtual string OperationName
		{
			get { return _operationName; }
			set { SetMemberAndMarkChanged(ref _operationName, value, "OperationName"); }
		}

		[RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "SysOperationLock_OperationContext_RequiredMsg")]
		[Display(ResourceType = typeof(ObjectResources), Name = "SysOperationLock_OperationContext")]
		public virtual string OperationContext
		{
			get { return _operationContext; }
			set { SetMemberAndMarkChanged(ref _operationContext, value, "OperationContext"); }
		}

		/// <summary>
		/// A lock without an operation name has not been stored yet.
		/// </summary>
		public override bool IsNew()
		{
			// Only the name is tested. A lock with a name but a null context counts as stored. One
			// whose name is set to null through the property counts as new.
			return _operationName == null;
		}

		public override void MarkNew()
		{
			// The fields are cleared directly, not through the setters, so SetMemberAndMarkChanged
			// is not called for this reset.
			_operationName = null;
			_operationContext = null;
		}

		public override SysOperationLockKey GetKey()
		{
			// For a new lock both parts are null, so its key is SysOperationLockKey(null, null).
			return new SysOperationLockKey(_operationName, _operationContext);
		}
	}
}
