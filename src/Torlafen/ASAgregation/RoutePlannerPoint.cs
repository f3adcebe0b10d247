/*
 * Holds the planned visit windows of one route point and passes movement segments to each of them.
 * AddArea rejects a window whose start or stop falls inside an existing window, logs the rejection
 * with IdArea, and numbers accepted windows from 1. Under vfsAll each window counts as visited at
 * once. Under vfsMove a window becomes visited, and is flagged changed, once its idle time becomes
 * positive. VisitOption should be set before AddArea, because AddArea reads it when creating each
 * window.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.SrvTools;

namespace Torlafen.ASAgregation
{
  class RoutePlannerPoint
  {
    private int mIdPoint = 0;
    private int mIdArea = 0;
    private VisitAreaConditions mVisitOption = VisitAreaConditions.vfsAll;
    private List<RoutePlannerItinerary> mItinerary = new List<RoutePlannerItinerary>();
    public RoutePlannerPoint()
    {
    }
    public void AddArea(DateTime start, DateTime stop)
    {
      foreach (RoutePlannerItinerary item in mItinerary)
      {
        if ((start >= item.Arrive && start <= item.Depart)
          || (stop >= item.Arrive && stop <= item.Depart))
        {
          LogMgr.Log(LogMgr.LogLevel.Error, "RouteAggregation: Duplicated itinerary for point ID={0}", mIdArea);
          return;
        }
      }
      RoutePlannerItinerary newItinerary = new RoutePlannerItinerary(mItinerary.Count + 1, start, stop);
      newItinerary.Visited = mVisitOption == VisitAreaConditions.vfsAll;
      mItinerary.Add(newItinerary);
    }
    public void AddSegment(DateTime start, DateTime stop)
    {
      foreach (RoutePlannerItinerary item in mItinerary)
      {
        item.AddSegment(start, stop);
        if (mVisitOption == VisitAreaConditions.vfsMove && !item.Visited)
        {
          if (item.StopTime > 0)
          {
            item.Visited = true;
            item.Changed = true;
          }
        }
      }
    }
    public int IdPoint { get { return mIdPoint; } set { mIdPoint = value; } }
    public int IdArea { get { return mIdArea; } set { mIdArea = value; } }
    public VisitAreaConditions VisitOption { get { return mVisitOption; } set { mVisitOption = value; } }
    public List<RoutePlannerItinerary> Itinerary { get { return mItinerary; } set { mItinerary = value; } }
  }
}
