using System;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.Status
{
  /// <summary>
  /// Parametr liczbowy całkowity
  /// </summary>
  public class ParameterLong:Parameter
  {
    /// <summary>
    /// wartość parametru
    /// </summary>
    public long Value;
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterLong(int id)
      : base(id)
    {
    }
    /// <summary>
    /// Zwraca wartość parametru jako łańcuch
    /// </summary>
    public override string ToString()
    {
      // An unset parameter prints as empty even though Value defaults to 0.
      if (Time == DateTime.MinValue)
        return "";
      return Value.ToString();
    }
    /// <summary>
    /// Tłumaczy parametr z obiektu ParamValue
    /// </summary>
    protected override bool Translate(ParamValue p)
    {
      LongValue pv = p as LongValue;
      if (pv == null)
        return false;
      Time = pv.Time;
      Value = pv.Value;
      return true;
    }
    /// <summary>
    /// Wprowadza wartość
    /// </summary>
    /// <param name="val"></param>
    /// <param name="dt"></param>
    public override void SetValue(object val, DateTime dt)
    {
      Time = dt;
      // val must be a boxed long; a boxed int throws InvalidCastException. IsInitialized is not
      // set here.
      Value = (long)val;
    }
  }
  /// <summary>
  /// Liczba widocznych satelitów
  /// </summary>
  public class ParameterVisibleSatelites: ParameterLong
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterVisibleSatelites(int id):base(id)
    {
    }
  }
  /// <summary>
  /// Natężenie sygnału GSM
  /// </summary>
  public class ParameterGSMLevel: ParameterLong
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterGSMLevel(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Do symulacji wejść cyfrowych
  /// </summary>
  public class ParameterDigital : ParameterLong
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterDigital(int id)
      : base(id)
    {
    }
  }
}
