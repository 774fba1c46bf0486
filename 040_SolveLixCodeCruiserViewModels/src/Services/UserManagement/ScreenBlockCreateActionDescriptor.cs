/*
 * Describes a create action that names a wizard, with optional From and To values. DataSource is
 * not overridden, so reading it still throws from the base class.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenBlockCreateActionDescriptor : ScreenBlockActionDescriptor
    {
        /// <summary>
        /// When only a wizard is given, From and To are left null.
        /// </summary>
        public ScreenBlockCreateActionDescriptor(string wizard)
            : this(wizard, null, null)
        {
        }


        public ScreenBlockCreateActionDescriptor(string wizard, string from, string to)
        {
            Wizard = wizard;
            From = from;
            To = to;
            Factory = new ScreenBlockCreateActionFactory(this);

        }


        public override string Wizard { get; }

        public override string From { get; }

        public override string To { get; }

        public override IScreenBlockActionFactory Factory { get; }
    }
}
