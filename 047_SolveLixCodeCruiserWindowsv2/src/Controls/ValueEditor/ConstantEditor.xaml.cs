/*
 * A WPF user control that exposes one bindable value view model, so XAML can hand it the value it
 * edits.
 */
using System.Windows;
using System.Windows.Controls;
using SolveLix.ViewModels.Common;

namespace SolveLix.CodeCruiser.Windows.v2.Controls.ValueEditor
{
    /// <summary>
    /// Interaction logic for ConstantEditor.xaml
    /// </summary>
    public partial class ConstantEditor : UserControl
    {
        public ConstantEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered as "ValueModel", which matches the wrapper property below, so bindings work
        /// by that name; with no metadata, the default is null.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ValueModel", typeof (IValueViewModel), typeof (ConstantEditor));

        public IValueViewModel ValueModel
        {
            // Returns null until a value is set or bound.
            get { return (IValueViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }
    }
}
