using System.Windows.Forms;

namespace LosslessScalingApp
{
    /// <summary>
    /// Shown by FormMain on Windows older than 8 (6.2), which the scaling core does not support.
    /// </summary>
    public partial class FormError : Form
    {
        public FormError()
        {
            InitializeComponent();
        }
    }
}
