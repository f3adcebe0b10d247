using System.Windows.Forms;

namespace Torlafen.Plugins
{
    /// <summary>
    /// Rozhrani slouzi pro komunikaci mezi samotnou aplikaci a moduly ci pluginy. Obsahuje udalost, ktera je vyvolavana jak z plugin (a modulu), tak i z aplikace.
    /// </summary>
    public interface IFormCommunication
    {
        /// <summary>
        /// Udalost slouzici pro komunikaci s meznivestvim a metodou kterou vkladaji dovnitr.
        /// </summary>
        event FormMessageHandler OnFormMessage;

        /// <summary>
        /// Metoda pro vyvolavani udalosti v samotnem pluginu.
        /// </summary>
        FormMessageHandler FormMessageInt { get; }

        /// <summary>
        /// Metoda pro vyvolavani udalosti v mezivrstve.
        /// </summary>
        FormMessageHandler FormMessage
        {
            // FormMessage reaches the intermediate layer, while FormMessageInt raises the event
            // inside the plugin itself; the names alone do not tell them apart.
            get;
        }
    }
}
