// Stand-in for the WPF-UI.Tray package (Wpf.Ui.Tray), which no registry here serves. The
// notification area is part of the Windows shell, a host these machines lack: this NotifyIcon
// only holds what the program's XAML and code set on it and never shows or raises anything. On
// Windows the program builds against the real package.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.lepo.co/wpfui/2022/xaml/tray", "Wpf.Ui.Tray.Controls")]

namespace Wpf.Ui.Tray.Controls
{
    public delegate void NotifyIconEventHandler(NotifyIcon sender, RoutedEventArgs e);

    public class NotifyIcon : FrameworkElement, IDisposable
    {
        public string TooltipText { get; set; } = "";
        public ContextMenu? Menu { get; set; }

#pragma warning disable CS0067 // The shell that would raise it is not here.
        public event NotifyIconEventHandler? LeftClick;
#pragma warning restore CS0067

        public void Dispose()
        {
        }
    }
}
