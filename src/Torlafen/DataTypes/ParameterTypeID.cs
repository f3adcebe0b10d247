namespace Torlafen.DataTypes
{
    /// <summary>
    /// Parameter types (Parameters.idParamType) that get a default event condition when a device
    /// configuration is saved from a template.
    /// </summary>
    public enum ParameterTypeID
    {
        Position = ParamTypes.Position,
        CrossDetection = 430,
    }
}
