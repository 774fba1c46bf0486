/*
 * Tree item for a Notifier model whose icon follows the notifier's delivery type. Its type names
 * come from Resources.
 */
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Notifiers;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Notifiers;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Notifiers
{
    [AddNew(typeof(Resources), nameof(Resources.Notifier), NameSuffix = "NewNotifier", IconFileName = "notifier")]
    public sealed class NotifierViewModel
        : BaseTreeViewModel<Notifier, NotifierProperties>
    {
        public NotifierViewModel(Notifier model)
            : base(model)
        {
        }

        public override string DefaultIconName => /* resource key */ "notifier";

        /// <summary>
        /// Model.Type is read on each call: Email gives "notifier-email", Sms gives "notifier-sms",
        /// and any other value restores the default "notifier" icon. After the type changes, the
        /// icon stays as it was until this method is called again.
        /// </summary>
        public override void RefreshIcon()
        {
            switch (Model.Type)
            {
                case NotifierType.Email:
                    IconName = /* resource key */ "notifier-email";
                    break;
                case NotifierType.Sms:
                    IconName = /* resource key */ "notifier-sms";
                    break;
                default:
                    RestoreDefaultIcon();
                    break;
            }
        }

        public override string TypeName => Resources.NotifierTypeName;

        public override string TypePluralName => Resources.NotifierTypePluralName;
    }
}
