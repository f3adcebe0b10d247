/*
 * Loads the road card settings stored under DRLCardSettings and deserializes them into a
 * RoadCardConfigDto. It returns a default-constructed one when nothing is read or the text is
 * empty.
 */
using Torlafen.DataTypes;
using Torlafen.Kernel;
using BradeZaWebApi.Application.Shared.RoadCards;
using FentaTo;

namespace Torlafen.CardFiles.RoadCards.Config
{
  internal class RoadCardConfigProvider
  {
    private readonly BaseGlobalConfig baseGlobalConfig;

    public RoadCardConfigProvider(BaseGlobalConfig globalConfig)
    {
      baseGlobalConfig = globalConfig;
    }

    public RoadCardConfigDto GetRoadCardConfig()
    {
      if (baseGlobalConfig.Read(GlobalConfigTypes.DRLCardSettings) && baseGlobalConfig.Config.Length > 0)
      {
        // XML boolean values must be lowercase, so capitalized True and False element text is
        // rewritten. The rewritten text is stored back into the shared config object.
        baseGlobalConfig.Config = baseGlobalConfig.Config.Replace(">True<", ">true<");
        baseGlobalConfig.Config = baseGlobalConfig.Config.Replace(">False<", ">false<");
        return XmlSerializationSupport.Instance.DeserializeFormXml<RoadCardConfigDto>(baseGlobalConfig.Config);
      }

      return new RoadCardConfigDto();
    }
  }
}
