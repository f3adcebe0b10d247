namespace Torlafen.Kernel
{
    /// <summary>
    /// A page of an edit form or wizard.
    /// </summary>
    public interface ICanvas
    {
        string Name { get; set; }

        void Init();
    }
}
