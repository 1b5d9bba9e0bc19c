using ModernWpf.Controls;
using System.Windows;
using System.Windows.Controls;

namespace UI
{
    /// <summary>
    /// Logica di interazione per DriverProfileDialog.xaml
    /// </summary>
    public partial class DriverProfileDialog : ContentDialog
    {
        /// <summary>
        /// Content and the OK button come from the XAML alone; there is no logic here.
        /// </summary>
        public DriverProfileDialog()
        {
            InitializeComponent();
        }
    }
}
