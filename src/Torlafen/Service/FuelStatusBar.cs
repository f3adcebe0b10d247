/*
 * Status strip control whose constructor, after the designer layout, replaces the progress bar's
 * designer colour schema with a StatusProgressBar.
 */
using System.Windows.Forms;
using Torlafen.CommonComp;


namespace Torlafen.Service
{
    public partial class FuelStatusBar : UserControl
    {
        public FuelStatusBar()
        {
            InitializeComponent();
            ProgressBar.ColorSchema = new StatusProgressBar();
        }

    }
}
