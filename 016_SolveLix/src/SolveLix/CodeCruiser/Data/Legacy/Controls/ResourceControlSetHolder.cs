/*
 * Singleton control-set holder: the private constructor builds one GpsControlSet from
 * ControlTemplatesHelper.Controls, and Instance is the only way to obtain it.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
	public sealed class ResourceControlSetHolder : IControlSetHolder
	{
		public static readonly IControlSetHolder Instance = new ResourceControlSetHolder();

		private ResourceControlSetHolder()
		{
			ControlSet = new GpsControlSet {ControlTemplates = ControlTemplatesHelper.Controls};
		}

		public IControlSet ControlSet { get; private set; }
	}
}
