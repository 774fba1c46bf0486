/*
 * A two-step editor for a screen block. While the bound Model is null, or its Properties are not
 * valid, it shows WelcomeTemplate with a new WelcomeStepViewModel as data context. Once
 * Properties.IsValid is true, it shows BlockContentTemplate bound to the Model. The Model callback
 * moves a PropertyChanged listener from the old model's Properties to the new one, and IsValid
 * changes on the current model recompute the step. Every step change raises PropertyChanged for
 * all the derived properties, so XAML bindings to them refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using System.Runtime.CompilerServices;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.ScreenBlocks.Controls;

/// <summary>
/// Interaction logic for ScreenBlockEditorControl.xaml
/// </summary>
public sealed partial class ScreenBlockEditorControl : UserControl, INotifyPropertyChanged
{
    /// <summary>
    /// The step stays at the enum default until Model is first set or an IsValid notification
    /// arrives. Those are the only two places that call RefreshStep.
    /// </summary>
    private ScreenBlockEditorStep _step;

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string propertyName = null!)
    {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Raises PropertyChanged once for each name that ExpressionHelper.ExpressionToString returns
    /// for the given lambdas.
    /// </summary>
    private void OnPropertiesChanged(params System.Linq.Expressions.Expression<Func<object>>[] expression)
    {
        var properties = Common.ExpressionHelper.ExpressionToString(expression);
        foreach (var property in properties)
            this.OnPropertyChanged(property);
    }

    /// <summary>
    /// Both template callbacks only re-announce MainContentTemplate, because that derived property
    /// picks between the two templates.
    /// </summary>
    public static readonly DependencyProperty WelcomeTemplateProperty = DependencyProperty.Register("WelcomeTemplate", typeof(DataTemplate), typeof(ScreenBlockEditorControl), new PropertyMetadata(default!, FieldsContentTemplate_PropertyChangedCallback));
    public static readonly DependencyProperty BlockContentTemplateProperty = DependencyProperty.Register("BlockContentTemplate", typeof(DataTemplate), typeof(ScreenBlockEditorControl), new PropertyMetadata(default!, PresentationContentTemplate_PropertyChangedCallback));
    public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(IScreenBlockViewModel), typeof(ScreenBlockEditorControl), new PropertyMetadata(default!, Model_PropertyChangedCallback));

    private static void FieldsContentTemplate_PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var editor = (ScreenBlockEditorControl)d;
        editor.OnPropertiesChanged(() => editor.MainContentTemplate);
    }

    private static void PresentationContentTemplate_PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var editor = (ScreenBlockEditorControl)d;
        editor.OnPropertiesChanged(() => editor.MainContentTemplate);
    }

    private static void Model_PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var editor = (ScreenBlockEditorControl)d;
        var oldValue = e.OldValue as IScreenBlockViewModel;
        // The listener is detached from the replaced model, so it no longer changes this editor's
        // step. The variable oldValue is then reused to hold the new value.
        if (oldValue != null)
            oldValue.Properties.PropertyChanged -= editor.Properties_PropertyChanged;
        oldValue = e.NewValue as IScreenBlockViewModel;
        if (oldValue != null)
            oldValue.Properties.PropertyChanged += editor.Properties_PropertyChanged;
        // MainControlDataContext is announced again even when the step stays the same, because in
        // the second step it returns the new model.
        editor.RefreshStep();
        editor.OnPropertiesChanged(() => editor.MainControlDataContext);
    }

    private void Properties_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // RefreshStep reads Model.Properties.IsValid, so only that property's notifications matter
        // here.
        if (e.PropertyName == nameof(IScreenBlockViewModel.IsValid))
            this.RefreshStep();
    }

    /// <summary>
    /// A null model always gives FirstStep. A model is shown only when its Properties report valid.
    /// </summary>
    private void RefreshStep() => this.Step = this.Model != null && this.Model.Properties.IsValid ? ScreenBlockEditorStep.SecondStep : ScreenBlockEditorStep.FirstStep;

    public ScreenBlockEditorControl()
    {
        this.InitializeComponent();
        // The resources are available only after InitializeComponent. This assignment goes through
        // the dependency property, so the template callback runs.
        WelcomeTemplate = (DataTemplate)Resources["DefaultWelcomePageTemplate"];
    }

    public bool IsFirstStep => this.Step == ScreenBlockEditorStep.FirstStep;
    public Visibility FirstStepVisibility => this.IsFirstStep ? Visibility.Visible : Visibility.Collapsed;
    public Visibility SecondStepVisibility => this.IsFirstStep ? Visibility.Collapsed : Visibility.Visible;
    /// <summary>
    /// In the first step, each read creates a new WelcomeStepViewModel.
    /// </summary>
    public object MainControlDataContext => this.IsFirstStep ? new WelcomeStepViewModel() : this.Model;
    public DataTemplate MainContentTemplate => this.IsFirstStep ? this.WelcomeTemplate : this.BlockContentTemplate;
    public DataTemplate WelcomeTemplate { get => (DataTemplate)GetValue(WelcomeTemplateProperty); set => SetValue(WelcomeTemplateProperty, value); }
    public DataTemplate BlockContentTemplate { get => (DataTemplate)GetValue(BlockContentTemplateProperty); set => SetValue(BlockContentTemplateProperty, value); }
    public IScreenBlockViewModel? Model { get => (IScreenBlockViewModel?)GetValue(ModelProperty); set => SetValue(ModelProperty, value!); }
    
    private ScreenBlockEditorStep Step
    {
        get => this._step;
        set
        {
            // The setter does not compare old and new values, so every assignment re-raises all
            // six notifications.
            this._step = value;
            this.OnPropertyChanged(nameof(this.Step));
            this.OnPropertiesChanged(() => this.IsFirstStep, () => this.FirstStepVisibility, () => this.SecondStepVisibility, () => this.MainControlDataContext, () => this.MainContentTemplate);
        }
    }
}
