/*
 * Status-bar user control that builds the designer layout, then swaps the colour scheme that the
 * designer gave the part-progress bar.
 */
using System.Windows.Forms;

namespace Torlafen.Service
{
    public partial class DevEfficientBar : UserControl
    {
        public DevEfficientBar()
        {
            InitializeComponent();
            CurrentPartProgress.ColorSchema = new Torlafen.CommonComp.BlueGrayStdProgressBar(); 
        }
    }
}
