/*
 * Holds a Galtavan base's full name, short name and archived flag, and shows only the short name
 * as text.
 */
using System;

namespace Torlafen.TorlafenClient
{
    /// <summary>
    /// Описывает базу Galtavan
    /// </summary>
    class GaltavanBase
    {
        public string FullName;
        public string Name;
        public bool Archived;

        #region Overrides of Object
        public override string ToString()
        {
            // FullName and Archived are left out of the text, and a null Name gives null.
            return Name;
        }
        #endregion
    }
}
