// Stand-in for the ModernWpfUI package (ModernWpf), which no registry here serves. It holds only
// the types and members that the program's ContentDialog classes use, in plain WPF. On Windows the
// program builds against the real package.
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.modernwpf.com/2019", "ModernWpf.Controls")]

namespace ModernWpf.Controls
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public enum ContentDialogButton { None, Primary, Close }

    public enum ContentDialogResult { None, Primary }

    public class ContentDialogButtonClickEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Shows its content with its buttons in a modal window of the active window. A button
    /// raises its click event, which may cancel, then closes the dialog; ShowAsync completes with
    /// that button.
    /// </summary>
    public class ContentDialog : ContentControl
    {
        private Window? host;
        private ContentDialogResult result;

        public string PrimaryButtonText { get; set; } = "";
        public string CloseButtonText { get; set; } = "";
        public ContentDialogButton DefaultButton { get; set; }

        public event TypedEventHandler<ContentDialog, ContentDialogButtonClickEventArgs>? PrimaryButtonClick;
        public event TypedEventHandler<ContentDialog, ContentDialogButtonClickEventArgs>? CloseButtonClick;

        public Task<ContentDialogResult> ShowAsync()
        {
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            AddButton(buttons, PrimaryButtonText, ContentDialogResult.Primary, () => PrimaryButtonClick, DefaultButton == ContentDialogButton.Primary);
            AddButton(buttons, CloseButtonText, ContentDialogResult.None, () => CloseButtonClick, DefaultButton == ContentDialogButton.Close);
            DockPanel.SetDock(buttons, Dock.Bottom);

            DockPanel body = new DockPanel { Margin = new Thickness(24) };
            body.Children.Add(buttons);
            body.Children.Add(this);

            result = ContentDialogResult.None;
            host = new Window
            {
                Content = body,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = Application.Current?.MainWindow
            };
            host.ShowDialog();
            body.Children.Remove(this);
            return Task.FromResult(result);
        }

        public void Hide()
        {
            host?.Close();
        }

        private void AddButton(StackPanel buttons, string text, ContentDialogResult pressed, Func<TypedEventHandler<ContentDialog, ContentDialogButtonClickEventArgs>?> handler, bool isDefault)
        {
            if (text.Length == 0) return;
            Button button = new Button { Content = text, IsDefault = isDefault, Margin = new Thickness(8, 12, 0, 0) };
            button.Click += (_, _) =>
            {
                ContentDialogButtonClickEventArgs args = new ContentDialogButtonClickEventArgs();
                handler()?.Invoke(this, args);
                if (args.Cancel) return;
                result = pressed;
                Hide();
            };
            buttons.Children.Add(button);
        }
    }

    /// <summary>
    /// A switch whose IsOn follows its checked state and raises Toggled when it changes.
    /// </summary>
    public class ToggleSwitch : ToggleButton
    {
        public bool IsOn
        {
            get => IsChecked == true;
            set => IsChecked = value;
        }

        public event RoutedEventHandler? Toggled;

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            Toggled?.Invoke(this, e);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            Toggled?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Parses its text into Value when it loses focus; text that does not parse is replaced by
    /// the current value.
    /// </summary>
    public class NumberBox : TextBox
    {
        private double value;

        public double Value
        {
            get => value;
            set
            {
                this.value = value;
                Text = value.ToString(CultureInfo.CurrentCulture);
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            Value = double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double parsed) ? parsed : value;
        }
    }
}
