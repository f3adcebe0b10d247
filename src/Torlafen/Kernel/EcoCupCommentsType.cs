namespace Torlafen.Kernel
{
    /// <summary>
    /// Comment kinds of the eco-driving cup.
    /// </summary>
    public enum EcoCupCommentsType
    {
        NONE = 0,
        Brakings = 1,
        Braking = Brakings,
        CONST = 2,
        Curves = 3,
        Turns = Curves,
        END = 4,
        Empty = 5,
        START = 6,
        Speed = 7,
    }
}
