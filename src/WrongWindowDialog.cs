/*
 * Dialog whose primary button hides it and then opens the manual dialog, so the two are not shown
 * together.
 */
using ModernWpf.Controls;

namespace UI
{
    /// <summary>
    /// Interaction logic for WrongWindowDialog.xaml
    /// </summary>
    public partial class WrongWindowDialog : ContentDialog
    {
        public WrongWindowDialog()
        {
            InitializeComponent();
        }

        private void ContentDialog_PrimaryButtonClick(ContentDialog sender, ContentDialogButtonClickEventArgs args)
        {
            Hide();
            new ManualDialog().ShowAsync();
        }
    }
}
