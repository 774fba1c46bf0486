/*
 * Describes an edit action that names a wizard and a From value. DataSource and To are not
 * overridden, so reading them throws NotSupportedException.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenBlockEditActionDescriptor : ScreenBlockActionDescriptor
    {
        public ScreenBlockEditActionDescriptor(string wizard, string from)
        {
            Wizard = wizard;
            From = from;
            Factory = new ScreenBlockEditActionFactory(this);
        }


        public override string Wizard { get; }

        public override string From { get; }

        public override IScreenBlockActionFactory Factory { get; }
    }
}
