/*
 * Road card settings serialized to XML under the root element RoadCardConfig, covering auto-fill,
 * SAP export template and print template.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "RoadCardConfig")]
    public class RoadCardConfigDto
    {
        public AutoFillConfigDto AutoFillConfig { get; set; }
        public SapExportTemplateType SapExportTemplateType { get; set; }
        public PrintRoadCardTemplateType PrintRoadCardTemplateType { get; set; }

        /// <summary>
        /// Creates AutoFillConfig up front, so a new config, or one read from XML without that
        /// element, does not start with it null.
        /// </summary>
        public RoadCardConfigDto()
        {
            this.AutoFillConfig = new AutoFillConfigDto();
        }
    }
}
