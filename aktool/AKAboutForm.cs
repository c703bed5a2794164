/*
 * Builds the about dialog entirely from its designer layout.
 */
using System.Windows.Forms;
using aktool;

namespace aktool
{
    public partial class AKAboutForm : Form
    {
        public AKAboutForm()
        {
            InitializeComponent();
        }
    }

}
