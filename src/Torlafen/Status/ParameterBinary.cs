using System;
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.Status
{
  /// <summary>
  /// klasa do symulowania wyzwolenia zapłonu samochodu
  /// </summary>
  public class ParameterIgnition:ParameterBinary
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterIgnition(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Parametr sygnalizacji kolizji pojazdu
  /// </summary>
  public class ParameterCrash:ParameterBinary
  {
    /// <summary>
    /// Oznacza, czy pojazd potwierdził sygnalizację kolizji
    /// </summary>
    public bool Confirmed = false;
    /// <summary>
    /// Data początku kolizji
    /// </summary>
    public DateTime StartTime = DateTime.MinValue;
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterCrash(int id)
      : base(id)
    {
    }
    /// <summary>
    /// Tłumaczy parametr z obiektu ParamValue
    /// </summary>
    protected override bool Translate(ParamValue p)
    {
      BooleanValue pv = p as BooleanValue;
      if (pv == null)
        return false;
      // Values translated from ParamValue go through SetValue, so StartTime moves only on a
      // state change.
      SetValue(pv.Value, pv.Time);
      return true;
    }
    /// <summary>
    /// Wprowadza bezpośrednio wartość
    /// </summary>
    /// <param name="val"></param>
    /// <param name="dt"></param>
    public override void SetValue(object val, DateTime dt)
    {
      // A rising edge starts a new, unconfirmed crash; a falling edge records the end time in
      // StartTime. Repeated equal values leave both untouched.
      if (!Value && (bool)val)
      {
        Confirmed = false;
        StartTime = dt;
      }
      if(Value && !(bool)val)
        StartTime=dt;
      // Base call must follow the edge checks because they compare against the previous Value.
      base.SetValue(val, dt);
    }
  }
  /// <summary>
  /// Parametr dwuwartościowy, prawda, fałsz
  /// </summary>
  public class ParameterBinary:Parameter
  {
    /// <summary>
    /// Wartość logiczna
    /// </summary>
    public bool Value;
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterBinary(int id)
      : base(id)
    {
    }
    /// <summary>
    /// Zwraca "włączone" lub "wyłączone" (genrfile.statusmod.valuetrue lub .valuefalse)
    /// </summary>
    public override string ToString()
    {
      // The text comes from the localizer, so it depends on the active language.
      if(!Value)
        return LC.Localizer["StatusMod.ValueFalse"];
      else
        return LC.Localizer["StatusMod.ValueTrue"];
    }
    /// <summary>
    /// Tłumaczy parametr z obiektu ParamValue
    /// </summary>
    protected override bool Translate(ParamValue p)
    {
      BooleanValue pv = p as BooleanValue;
      if (pv == null)
        return false;
      Time = pv.Time;
      Value = pv.Value;
      return true;
    }
    /// <summary>
    /// Wprowadza bezpośrednio wartość
    /// </summary>
    /// <param name="val"></param>
    /// <param name="dt"></param>
    public override void SetValue(object val, DateTime dt)
    {
      // Throws InvalidCastException unless val is a boxed bool.
      Time = dt;
      Value = (bool)val;
      IsInitialized = true;
    }
  }
}
