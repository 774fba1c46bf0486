/*
 * A global permission that always reports itself as a system permission and carries a predefined
 * numeric id.
 */
using System;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
	[Serializable]
	public sealed class SystemPermission : GlobalPermission
	{
		private int _predefinedId;

		/// <summary>
		/// Hidden from property browsers.
		/// </summary>
		[Browsable(false)]
		public int PredefinedId
		{
			get
			{
				return _predefinedId;
			}

			set
			{
				_predefinedId = value;
			}
		}

		[Browsable(false)]
		public override bool IsSystem { get { return true; } }
	}
}
