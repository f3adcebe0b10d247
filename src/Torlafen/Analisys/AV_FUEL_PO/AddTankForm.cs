/*
 * Form whose constructor builds the designer-laid controls; InitializeComponent also subscribes
 * the Load handler, whose body is empty.
 */
using Torlafen.CommonComp;
using System;
using System.Windows.Forms;

namespace Torlafen.Analisys.AV_FUEL_PO
{
    public partial class AddTankForm : Form
    {
        public AddTankForm()
        {
            InitializeComponent();
        }

        private void AddTankForm_Load(object sender, EventArgs e)
        {
        }
    }
}
