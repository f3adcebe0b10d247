/*
 * Keeps the external system name in the organisation-unit global config record as a one-element
 * XML fragment, reading it into AGS.ExternalSystemName on load and writing it back on save.
 */
using Torlafen.DataTypes;
using System.Windows.Forms;
using System.Xml.Serialization;

using FentaTo;
using Torlafen.Kernel;
using Torlafen.ResData;
using Torlafen.Utils;

namespace Torlafen.CardFiles
{
	internal class OrgUnitGlobalCfg : XMLDocSupport
	{
		public BaseGlobalConfig mBaseGlobalConfig = new BaseGlobalConfig();

		public OrgUnitGlobalCfg() : base()
		{
				mBaseGlobalConfig.IdConfigType = 10;
		}

		public void LoadCfg()
		{
			if ( !mBaseGlobalConfig.Read(GlobalConfigTypes.ORG_UNIT_CONFIG) )
				return;

			if (mBaseGlobalConfig.Config.Length <= 0)
				return;
			
			LoadXML(mBaseGlobalConfig.Config);
			
			AGS.ExternalSystemName = GetValue("", "");
		}
		
		public void SaveCfg(string externalSysName)
		{
			// Escape keeps characters such as < or & in the name from breaking the XML.
			mBaseGlobalConfig.Config = "<" + "ExternalSystemName" + ">" + System.Security.SecurityElement.Escape(externalSysName) + "</" + "ExternalSystemName" + "> ";
			bool err = false;
			
			// A null id means no record exists yet, so the config is added rather than modified.
			if (mBaseGlobalConfig.IdGlobalConfig.IsNull)
				err = mBaseGlobalConfig.AddGlobalConfig();
			else
				err = mBaseGlobalConfig.ModGlobalConfig();
			
			if (err)
				AGS.ExternalSystemName = externalSysName;
		}
	}
}
