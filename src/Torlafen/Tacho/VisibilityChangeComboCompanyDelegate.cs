namespace Torlafen.Tacho
{
    /// <summary>Tells the form to show or hide the company-card combo.</summary>
    public delegate void VisibilityChangeComboCompanyDelegate(bool isVisible);
}
