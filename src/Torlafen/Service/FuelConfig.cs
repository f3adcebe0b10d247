/*
 * Saves, per pair of measurement object and parameter, which input and source (analog or CAN)
 * supply raw fuel data, in an XML file under the application data path. The constructor loads the
 * file and indexes its entries in a dictionary. SaveSettings updates that dictionary, rebuilds the
 * serialized list from it and rewrites the whole file. Load and save errors are logged rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FentaTo.Log;

namespace Torlafen.Service
{
  /// <summary>
  /// Ключ для параметра (например вход А37, на объекте 77777 может быть привязан к баку левому)
  /// </summary>
  public class FuelParameter
  {
    /// <summary>
    /// Id измерительного объекта
    /// </summary>
    public int IdMO;

    /// <summary>
    /// Id параметра
    /// </summary>
    public int IdParameter;

    /// <summary>
    /// Two keys are equal when both ids match, which lets a newly built key find a stored entry in
    /// the dictionary.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (!(obj is FuelParameter)) return false;
      FuelParameter f = obj as FuelParameter;
      return f.IdMO == IdMO && f.IdParameter == IdParameter;
    }

    public override int GetHashCode()
    {
      // XOR keeps equal keys on equal hashes. For example, (5, 3) gives 6, and so does the swapped
      // pair (3, 5), which Equals still tells apart.
      return IdMO ^ IdParameter;
    }
  }

  /// <summary>
  /// Настройки датчика для конректного параметра объекта
  /// </summary>
  public class FuelSensor
  {
    public FuelParameter FuelParam;
    public int FuelInputNo;
    public bool FromCAN;
  }
  
  public class FuelSensorsConfig
  {
    public List<FuelSensor> Sensors = new List<FuelSensor>();
  }

  class FuelConfig
  {
    /// <summary>
    /// The file sits in the application data directory, and every FuelConfig instance reads and
    /// writes the same file.
    /// </summary>
    private static readonly string CfgFileName = System.IO.Path.Combine(Kernel.AGS.ApplicationDataPath, "RawDataFuelSensors.xml");

    private FuelSensorsConfig Sensors = new FuelSensorsConfig();

    private Dictionary<FuelParameter, FuelSensor> Dictionary = new Dictionary<FuelParameter, FuelSensor>();

    public FuelConfig()
    {
      // If loading fails, Sensors keeps its empty list, so the dictionary starts empty. Duplicate
      // keys in the file would make Add throw here.
      LoadFromFile(CfgFileName);
      foreach (FuelSensor sensor in Sensors.Sensors)
        Dictionary.Add(sensor.FuelParam, sensor);
    }

    public void SaveSettings(FuelSensor fs)
    {
      // A newer setting for the same key replaces the older one.
      if (Dictionary.ContainsKey(fs.FuelParam))
        Dictionary[fs.FuelParam] = fs;
      else
        Dictionary.Add(fs.FuelParam, fs);
      Sensors.Sensors = new List<FuelSensor>();
      foreach (KeyValuePair<FuelParameter, FuelSensor> pair in Dictionary)
        Sensors.Sensors.Add(pair.Value);
      SaveToFile(CfgFileName);
    }

    public FuelSensor GetSettings(int idMO, int idParameter)
    {
      // A temporary key is enough because lookup uses FuelParameter's value-based Equals and
      // GetHashCode. Returns null when nothing has been saved for the pair.
      FuelParameter fp = new FuelParameter{ IdMO = idMO, IdParameter = idParameter };
      if (Dictionary.ContainsKey(fp))
        return Dictionary[fp];
      return null;
    }
    
    #region --- Load\Save config ---

    private bool LoadFromFile(string fileName)
    {
      try
      {
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(FuelSensorsConfig));
        // OpenOrCreate creates an empty file when none exists. Deserializing that empty file
        // throws, which is caught and logged below.
        using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.OpenOrCreate))
        {
          using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(file))
          {
            Sensors = ((FuelSensorsConfig)serializer.Deserialize(reader));
          }
        }
        return true;
      }
      catch (Exception ex)
      {
        Logs.Log(Logs.LogLevel.Error, ex);
        return false;
      }
    }

    private bool SaveToFile(string fileName)
    {
      try
      {
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(FuelSensorsConfig));
        // Create truncates any existing file, so the whole list is written each time.
        using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
        {
          using (System.Xml.XmlWriter writer = new System.Xml.XmlTextWriter(file, System.Text.Encoding.UTF8))
          {
            serializer.Serialize(writer, Sensors);
          }
        }
        return true;
      }
      catch (Exception ex)
      {
        Logs.Log(Logs.LogLevel.Error, ex);
        return false;
      }
    }

    #endregion
  }
}
