namespace Torlafen.Kernel
{
    /// <summary>
    /// A page of the configuration window that a module offers (IModulePlugin.ConfigCanvas).
    /// </summary>
    public interface IConfigCanvas
    {
        string Name { get; set; }

        string MenuItemName { get; }

        void InitContent();

        /// <summary>Shows the saved settings.</summary>
        void SetContent();

        /// <summary>Takes the settings from the page; false when they are not valid.</summary>
        bool GetContent();

        void SetContent(object cnt);

        bool GetContent(ref object cnt);
    }
}
