using System.Windows;
using System.Windows.Controls;

namespace SolveLix.Windows.Controls;

/// <summary>
/// Makes the password of a <see cref="PasswordBox"/> bindable (two-way by default), which the box
/// itself does not allow.
/// </summary>
public static class PasswordBoxBinding
{
    /// <summary>
    /// The default differs from every bound value, so the first binding always hooks the box up,
    /// even for an empty or null password.
    /// </summary>
    private static readonly string Unset = "\0";

    public static readonly DependencyProperty PasswordProperty = DependencyProperty.RegisterAttached(
        "Password", typeof(string), typeof(PasswordBoxBinding),
        new FrameworkPropertyMetadata(Unset, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

    public static string GetPassword(DependencyObject element) => (string)element.GetValue(PasswordProperty);

    public static void SetPassword(DependencyObject element, string value) => element.SetValue(PasswordProperty, value);

    private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var box = (PasswordBox)d;
        box.PasswordChanged -= OnBoxPasswordChanged;
        var password = (string)e.NewValue ?? string.Empty;
        if (box.Password != password)
        {
            box.Password = password;
        }

        box.PasswordChanged += OnBoxPasswordChanged;
    }

    private static void OnBoxPasswordChanged(object sender, RoutedEventArgs e)
    {
        var box = (PasswordBox)sender;
        SetPassword(box, box.Password);
    }
}
