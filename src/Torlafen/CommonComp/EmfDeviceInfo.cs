namespace Torlafen.CommonComp
{
    /// <summary>
    /// Information about metafiles.
    /// </summary>
    class EmfDeviceInfo : PageInfo
    {
        /// <summary>
        /// Gets/sets output format.
        /// </summary>
        public string OutputFormat { get; private set; }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="pageOrientation"></param>
        public EmfDeviceInfo(PageOrientation pageOrientation)
            : base(pageOrientation)
        {
            // The format is fixed to EMF in both constructors.
            this.OutputFormat = "EMF";
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="pageInfo">Explicit page info.</param>
        public EmfDeviceInfo(PageInfo pageInfo)
            : base(pageInfo)
        {
            this.OutputFormat = "EMF";
        } 

        /// <summary>
        /// Returns the device info XML for rendering.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {

            // Each size and margin is written with an "mm" suffix, so PageSize and margins must
            // already be in millimetres. A width of 210 becomes <PageWidth>210mm</PageWidth>.
            string hou = string.Format(
"<DeviceInfo>" +
"  <OutputFormat>{0}</OutputFormat>" +
"  <PageWidth>{1}mm</PageWidth>" +
"  <PageHeight>{2}mm</PageHeight>" +
"  <MarginTop>{3}mm</MarginTop>" +
"  <MarginLeft>{4}mm</MarginLeft>" +
"  <MarginRight>{5}mm</MarginRight>" +
"  <MarginBottom>{6}mm</MarginBottom>" +
"</DeviceInfo>",
                this.OutputFormat,
                  this.PageSize.Width,
                  this.PageSize.Height,
                  this.MarginTop,
                  this.MarginLeft,
                  this.MarginRight,
                  this.MarginBottom);

            return hou;
        }
    }
}
