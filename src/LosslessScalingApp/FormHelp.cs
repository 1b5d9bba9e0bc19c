using System.Windows.Forms;

namespace LosslessScalingApp
{
    /// <summary>
    /// The "Read me" dialog: what the hotkey, the countdown button, each option and the
    /// command-line arguments do.
    /// </summary>
    public partial class FormHelp : Form
    {
        public FormHelp()
        {
            InitializeComponent();
        }
    }
}
