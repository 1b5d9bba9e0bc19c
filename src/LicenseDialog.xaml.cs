/*
 * Shows license text read from Licenses.txt, resolved against the current working directory, or a
 * not-found message when that file is absent; it is read once, in the constructor.
 */
using ModernWpf.Controls;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace UI
{
    /// <summary>
    /// Logica di interazione per LicenseDialog.xaml
    /// </summary>
    public partial class LicenseDialog : ContentDialog
    {
        public LicenseDialog()
        {
            InitializeComponent();

            if (File.Exists("Licenses.txt"))
            {
                LicenseText.Text = File.ReadAllText("Licenses.txt");
            }
            else
            {
                LicenseText.Text = "Licenses file not found.";
            }
        }
    }
}
