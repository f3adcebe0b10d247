using System;
using Torlafen.DataTypes;

namespace Torlafen.Status
{
  /// <summary>
  /// Carries the value and time of a speed reading passed to SetValue.
  /// </summary>
  public class SpeedChangeEventArgs:EventArgs
  {
    public double Speed { get; private set; }
    public DateTime Time { get; private set; }

    public SpeedChangeEventArgs(double speed, DateTime time)
      : base()
    {
      Speed = speed;
      Time = time;
    }
  }
  /// <summary>
  /// Parametr zmiennoprzecinkowy, posiadający wartość liczbową
  /// </summary>
  public class ParameterFloat:Parameter
  {
    /// <summary>
    /// wartość parametru
    /// </summary>
    public double Value = double.MinValue;

    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterFloat(int id)
      : base(id)
    {
    }
    /// <summary>
    /// Zwraca parametr w postaci liczbowej (bez jednostek)
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // Unset parameters show as an empty string rather than the MinValue placeholder; set values
      // use two decimals, e.g. 12.345 gives "12.35" (rounding as double.ToString does).
      if (Time == DateTime.MinValue)
        return "";
      return Value.ToString("F2");
    }
    /// <summary>
    /// Tłumaczy parametr z obiektu ParamValue
    /// </summary>
    protected override bool Translate(ParamValue p)
    {
      FloatValue pv = p as FloatValue;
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
      Time = dt;
      // val must be a boxed double; a boxed int or float throws InvalidCastException.
      Value = (double)val;
      IsInitialized = true;
    }
  }
  /// <summary>
  /// Parametr prędkości
  /// </summary>
  public class ParameterSpeed:ParameterFloat
  {
    /// <summary>
    /// Epuje zdarzeniem zmiany prędkości
    /// </summary>
    public event EventHandler<SpeedChangeEventArgs> SpeedChange;
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterSpeed(int id)
      : base(id)
    {
    }
    /// <summary>
    /// Zwraca wartość parametru
    /// </summary>
    public override string ToString()
    {
      if (Time == DateTime.MinValue)
        return "";
      return Value.ToString("F1");
    }
    /// <summary>
    /// Wprowadza bezpośrednio wartość. Epuje zdarzeniem SpeedChange
    /// </summary>
    /// <param name="val"></param>
    /// <param name="dt"></param>
    public override void SetValue(object val, DateTime dt)
    {
      // Base runs first so the event carries the already stored Value and Time.
      base.SetValue(val, dt);
      if (SpeedChange != null)
        SpeedChange(this, new SpeedChangeEventArgs(Value, Time));
    }
  }
  /// <summary>
  /// Parametr kierunku
  /// </summary>
  public class ParameterRotation: ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterRotation(int id)
      : base(id)
    {
    }
    /// <summary>
    /// Zwraca wartość parametru
    /// </summary>
    public override string ToString()
    {
      if (Time == DateTime.MinValue)
        return "";
      // Direction is shown as a whole number, e.g. 187.6 gives "188".
      return Value.ToString("F0");
    }
  }
  /// <summary>
  /// Stan zbiornika paliwa
  /// </summary>
  public class ParameterFuel: ParameterFloat
  {
    /// <summary>
    /// Głowna lub dodatkowa instalacja (prawda, fałsz)
    /// </summary>
    public bool Main = false;

    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterFuel(int id)
      : base(id)
    {
    }
    /// <summary>
    /// tłumaczy parametr paliwa
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    protected override bool Translate(ParamValue p)
    {
      FuelValue pv = p as FuelValue;
      if (pv == null)
        return false;
      Time = pv.Time;
      Value = pv.Value;
      // Main comes from FuelValue, so only fuel readings set it; SetValue leaves it unchanged.
      Main = pv.Main;
      return true;
    }
    /// <summary>
    /// Zwraca wartość parametru
    /// </summary>
    public override string ToString()
    {
      if (Time == DateTime.MinValue)
        return "";
      return Value.ToString("F1");
    }
  }
  /// <summary>
  /// Zużycie paliwa
  /// </summary>
  public class ParameterFuelUsage : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterFuelUsage(int id)
      : base(id)
    {
    }
    /// <summary>
    /// Zwraca wartość parametru
    /// </summary>
    public override string ToString()
    {
      if (Time == DateTime.MinValue)
        return "";
      return Value.ToString("F1");
    }
  }
  /// <summary>
  /// Dla zgodności wstecz
  /// </summary>
  public class ParameterAnalog : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterAnalog(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Przyspieszenie
  /// </summary>
  public class ParameterAcceleration : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterAcceleration(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Natężenie prądu
  /// </summary>
  public class ParameterElectricCurrent: ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterElectricCurrent(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Temperatura
  /// </summary>
  public class ParameterTemperature : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterTemperature(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Natężenie ruchu
  /// </summary>
  public class ParameterMove : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterMove(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Kierunek
  /// </summary>
  public class ParameterDirection : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterDirection(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Ciśnienie
  /// </summary>
  public class ParameterPressure : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterPressure(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Wilgotność
  /// </summary>
  public class ParameterHumidity : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterHumidity(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Przebieg
  /// </summary>
  public class ParameterDistance : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterDistance(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Napięcie
  /// </summary>
  public class ParameterVoltage : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterVoltage(int id)
      : base(id)
    {
    }
  }
  /// <summary>
  /// Czas pracy
  /// </summary>
  public class ParameterWorkTime : ParameterFloat
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterWorkTime(int id)
      : base(id)
    {
    }
  }
}
