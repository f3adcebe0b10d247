using System.Xml;
using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    /// <summary>
    /// A page that edits one kind of sensor calibration.
    /// </summary>
    public interface ICalibCanvas
    {
        string Name { get; set; }

        string MenuItemName { get; }

        /// <summary>Parameter type the calibration is for.</summary>
        ParamTypes Param { get; }

        /// <summary>Shows the calibration held in the string.</summary>
        void FillCalibCtrl(string calib);

        /// <summary>The calibration as XML; readError tells whether a field could not be read.</summary>
        XmlNode GetContent(out bool readError);
    }
}
