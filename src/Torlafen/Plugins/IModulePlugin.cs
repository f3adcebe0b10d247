using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Torlafen.Plugins;
using Torlafen.Kernel;

namespace Torlafen.Plugins
{
	/// <summary>
	/// Interface for module plugin
	/// </summary>
	public interface IModulePlugin: IGrantable
	{
		/// <summary>
		/// nazev verze modulu, vrati nos (major, minor, sub) a diff verze, tzn 2.15.20.12
		/// </summary>
		string ModuleVersion { get; }

        /// <summary>
        /// Retezec udavajici, pokud ma byt modul zarazen do skupiny modulu.
        /// Zaroven musi byt definovan priste do srvdb Modul.GroupName.
        /// </summary>
        string ModuleGroup { get; }

		/// <summary>
		/// Provizorni dokud nekdo nenapise konstruktor na Kernel.BaseModule.<br/>
		/// Popis modulu.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// V pluginu definovana ikona pro vkladani.
		/// </summary>
		Icon ModuleIcon { get; }

		/// <summary>
		/// Seznam integrovanych formularu v plugne.
		/// </summary>
		List<FormInfo> Forms { get; }

		/// <summary>
		/// Konfigurovatelna platna pluginu
		/// </summary>
		List<IConfigCanvas> ConfigCanvas { get; }

		/// <summary>
		/// Factory funkce pro vytvareni formularu v pluginu.
		/// </summary>
		/// <param name="formInfo"></param>
		/// <returns></returns>
		ContainerControl FormFactory(FormInfo formInfo, out bool isNew);
		
        /// <summary>
		/// Kontroluje, zda již byl formulář s určitou konfigurací vytvořen. 
		/// Personifikovane formuláře mají v info nastavenou supressSingleHost na false.
		/// </summary>
		/// <param name="formInfo"></param>
		/// <returns></returns>
        bool FormIsCreated(FormInfo formInfo);
	}
}
