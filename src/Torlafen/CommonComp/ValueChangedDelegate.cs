namespace Torlafen.CommonComp
{
    /// <summary>Raised by DateTimeVControl when its start or stop value changes.</summary>
    public delegate void ValueChangedDelegate();
}
