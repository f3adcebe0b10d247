/*
 * Holds the last RFID tag number reported for a unit and resolves it to a worker or a trailer.
 * Translate and SetValue both store the number and then call SetDescription, which clears the
 * previous match and searches the worker cache first, and the trailer cache only when no worker
 * matched. ToString and ToHtml then render the result.
 */
using System;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Status
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  /// <summary>
  /// Obiekt do przechowania parametru tagu RFID
  /// </summary>
  public class ParameterRFID : Parameter
  {
    public enum IdTypeE
    {
      Unknown,
      User,
      Trailer
    }

    /// <summary>
    /// wartość parametru
    /// </summary>
    public long Value;
    /// <summary>
    /// 
    /// </summary>
    public string Description = "";
    /// <summary>
    /// 
    /// </summary>
    public IdTypeE IdType = IdTypeE.Unknown;
    /// <summary>
    /// 
    /// </summary>
    public int IdWorker = -1;

    /// <summary>
    /// These localized labels are shared by all instances. The constructor fills each one only
    /// while it is still empty, so later instances reuse the first lookup.
    /// </summary>
    private static string TrailerLoc = "";
    private static string UserLoc = "";

    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterRFID(int id)
      : base(id)
    {
      if (TrailerLoc == "")
        TrailerLoc = LC.Localizer["StatusMod.Trailer"];
      if (UserLoc == "")
        UserLoc = LC.Localizer["StatusMod.User"];
    }
    /// <summary>
    /// Zwraca ident RFID jako łańcuch
    /// </summary>
    public override string ToString()
    {
      if (Description == null || Description.Length == 0)
        return Value.ToString();
      else
        return Description;
    }
    public string ToHtml()
    {
      // An unmatched tag shows its raw number, and a zero tag shows nothing. A matched tag shows
      // the localized kind label followed by the description.
      if (IdType == IdTypeE.Unknown)
      {
        if (Value == 0)
          return "";
        return Value.ToString();
      }
      else
        return string.Format("{0}: {1}", IdType == IdTypeE.User ? UserLoc : TrailerLoc, Description);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="val"></param>
    /// <param name="dt"></param>
    public override void SetValue(object val, DateTime dt)
    {
      Time = dt;
      Value = (long)val;
      SetDescription();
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
      // A reading older than 20 minutes, measured against the current UTC time, is treated as no
      // tag. For example, a reading from 25 minutes ago stores 0, so SetDescription leaves the
      // description empty and ToHtml returns an empty string.
      if (DateTime.UtcNow - Time > TimeSpan.FromMinutes(20))
      {
        Value = 0;
      }
      else
      {
        Value = pv.Value;
      }
      SetDescription();
      return true;
    }
    /// <summary>
    /// 
    /// </summary>
    private void SetDescription()
    {
      Description = "";
      IdType = IdTypeE.Unknown;
      if (Value == 0)
        return;
      // IdWorker is reset only after the zero check, so a zero tag leaves the previous worker
      // index in place.
      IdWorker = -1;
      WorkersCache wcache = AGS.CacheMgr.GetCache(CardFiles.CardFiles_Worker) as WorkersCache;
      if (wcache == null)
        return;
      foreach (WorkerCacheObj worker in wcache.Items)
      {
        if (worker.HaveActiveRfid(Value))
        {
          Description = worker.ToString();
          IdType = IdTypeE.User;
          IdWorker = worker.Index;
          break;
        }
      }
      if (IdType != IdTypeE.Unknown)
        return;
      TrailersCache tcache = AGS.CacheMgr.GetCache(CardFiles.CardFiles_Semi) as TrailersCache;
      if (tcache == null)
        return;
      foreach (TrailerObj semi in tcache.Items)
      {
        if (semi.RFID.HasValue && semi.RFID.Value == Value)
        {
          Description = semi.ToString();
          IdType = IdTypeE.Trailer;
          break;
        }
      }
    }
  }  
}
