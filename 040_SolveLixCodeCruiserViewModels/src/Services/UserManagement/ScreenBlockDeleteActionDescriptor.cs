/*
 * Describes a delete action that carries a data source and a From value. Reading Wizard or To
 * still throws NotSupportedException from the base class.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenBlockDeleteActionDescriptor : ScreenBlockActionDescriptor
    {
        public ScreenBlockDeleteActionDescriptor(string dataSource, string from)
        {
            DataSource = dataSource;
            From = from;
            Factory = new ScreenBlockDeleteActionFactory(this);
        }


        public override string DataSource { get; }

        public override string From { get; }

        public override IScreenBlockActionFactory Factory { get; }
    }
}
