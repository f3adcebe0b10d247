using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Utils;
using FentaTo.Threads;

namespace Torlafen.Status
{
    /// <summary>
    /// Planowanie prostej trasy z punktu do punktu. Do szybkiego planowania na szybko
    /// pojedynczej trasy . W statusie tabelarycznym
    /// </summary>
    public class SimpleRoutePlan
    {
        /// <summary>
        /// Datasette do wylicznia trasy
        /// </summary>
        private StatusMapDS mMapDS;
        /// <summary>
        /// Wyliczona trasa do danego punktu
        /// </summary>
        private RouteInformation mRoute;
        /// <summary>
        /// Ostatni punkt uwzględniony podczas ostatniego obliczenia trasy
        /// </summary>
        private PositionPoint mSource;
        /// <summary>
        /// Koniec trasy, czyli najazd na cel. Brak kalkulacji trasy
        /// </summary>
        private bool mRouteEnd;

        // ***** watek oblczający trasę, jago daty aktualizacji, i spinlock
        /// <summary>
        /// Data ostanitego punktu do którego wyliczono trasę, aby nie cofać sie do poprednich punktow, przekazywanych przez asynchronicznie
        /// </summary>
        private DateTime mLastPoint = DateTime.MinValue;
        /// <summary>
        /// Nowy punkt, od ktorego wyliczana jest trasa. Wypelniany w RefreshRoute(), zużywany przez wątek
        /// </summary>
        private PositionPoint mNewSource;
        /// <summary>
        /// Obiekt synchronizacji
        /// </summary>
        private object mLocker = new object();

        /// <summary>
        /// Watek odliczania trasy
        /// </summary>
        private static ThreadBase mWorker;

        /// <summary>
        /// LIsta punktów docelowych. Pierwszy jest punktem startowym
        /// </summary>
        private List<TargetPoint> mDestList = new List<TargetPoint>();

        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public SimpleRoutePlan(StatusMapDS mapDS)
        {
            mMapDS = mapDS;
            // The worker is static and shared by every instance. Each instance adds its own loop
            // body, and that body runs about every 200 ms.
            Worker.AddLoopFunction(RefreshRoute);
        }

        /// <summary>
        /// Zwraca czytaną właściwość po zablokowaniu wątku laczącego trasę . Blokujące
        /// </summary>
        public RouteInformation Route
        {
            get
            {
                lock (mLocker)
                {
                    return mRoute;
                }
            }
        }

        /// <summary>
        /// Zwraca czytaną właściwość po zablokowaniu wątku laczącego trasę . Blokujące
        /// </summary>
        public bool RouteEnd
        {
            get
            {
                lock (mLocker)
                {
                    return mRouteEnd;
                }
            }
        }

        /// <summary>
        /// Zwraca czytaną właściwość po zablokowaniu wątku laczącego trasę . Blokujące
        /// </summary>
        public List<TargetPoint> DestList
        {
            get
            {
                lock (mLocker)
                {
                    // This returns the live list, not a copy. The worker fills distances and times
                    // into these same objects later, outside this lock.
                    return mDestList;
                }
            }
        }

        /// <summary>
        /// Zwraca Punkt docelowy
        /// </summary>
        public PositionPoint DestPosPoint
        {
            get
            {
                lock (mLocker)
                {
                    if (mDestList.Count > 0)
                    {
                        // The last entry is the final destination, and the reached-goal check in
                        // RefreshRoute uses it.
                        return mDestList[mDestList.Count - 1].Point;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Zwraca lokalizacje punktu docelowego
        /// </summary>
        public string DestDescription
        {
            get
            {
                lock (mLocker)
                {
                    if (mDestList.Count > 0)
                    {
                        return mDestList[mDestList.Count - 1].Description.ToString("{3}, {2}, {Z}, {S}");
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Właściwość startująca wątek planujący trasę . Uruchamiany za pierwszym razem dostępu do właściwości
        /// </summary>
        private static ThreadBase Worker
        {
            get
            {
                // The thread is created lazily on first access. Instances built after
                // WorkerDispose get a fresh thread, but earlier instances are not registered on it
                // again.
                if (mWorker == null)
                {
                    mWorker = new ThreadBase();
                    mWorker.SetSleepTimeMS(200);
                    mWorker.Name = "SimpleRouteWorker";
                    mWorker.Init();
                }
                return mWorker;
            }
        }

        /// <summary>
        /// dispose
        /// </summary>
        public static void WorkerDispose()
        {
            if (mWorker != null)
            {
                mWorker.Dispose();
                mWorker=null;
            }
        }

        /// <summary>
        /// Włączenie trybu ćwiczeń. Wyliczenie trasy do punktu docelowego bez dokonywania aktualizacji 
        /// w trybie zdarzeniowym
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destList">Lista pzrekazywana tylko dla wyciagnięcia lokalizacji punktudocelowego</param>
        /// <returns></returns>
        public bool NewRoute(PositionPoint source, List<PositionPoint> destList)
        {
            if (mMapDS == null)
            {
                return false;
            }

            lock (mLocker)
            {
                // Kopiowanie listy punktów
                List<PositionPoint> newDestList = new List<PositionPoint>();

                // The points are copied so that later changes to the caller's list or points do
                // not affect the planned route.
                foreach(PositionPoint item in destList)
                {
                    PositionPoint newPoint = new PositionPoint(item.Longitude, item.Latitude);
                    newDestList.Add(newPoint);
                }

                // Wyliczanie trasy
                RouteInformation route = CalcRoute(source, newDestList);
                if (route == null)
                {
                    return false;
                }

                List<TargetPoint> newTargets = GetDestLocDescription(newDestList);
                if (newTargets == null)
                {
                    return false;
                }

                mRoute = route;
                mSource = source;
                // The descriptions must be set before SetSegmentsData, which writes distances into
                // mDestList.
                mDestList = newTargets;
                
                // Ustalenie danych
                SetSegmentsData(route.Itinerary);

                // Ustwaienie flagi końca trasy
                mRouteEnd = false;

                // Wyzerowanie daty ostatniego punktu od którego liczona jest trasa. 
                mLastPoint = DateTime.MinValue;
            }

            return true;
        }

        /// <summary>
        /// Dość proste przeliczanie trasy co 100m.
        /// </summary>
        /// <param name="actPoint"></param>
        /// <param name="lastPoint"></param>
        public bool RefreshRoute(PositionPoint actPoint, DateTime lastPoint)
        {
            // This is read before taking the lock. A route cleared or replaced in the meantime is
            // only seen once the lock has been taken.
            if (mRoute == null)
            {
                return false;
            }

            // Zakończenie trasy . Osiągnięcie celu
            if (mRouteEnd)
            {
                return true;
            }

            // Data ostatniego bierzącego punktu. 
            if (lastPoint < mLastPoint)
            {
                return true;
            }

            lock(mLocker)
            {
                // OSiągnięsio celu
                if (DestPosPoint != null && LonLat.GetLen(new LonLat(actPoint.Longitude, actPoint.Latitude), 
                    new LonLat(DestPosPoint.Longitude, DestPosPoint.Latitude)) < 0.05)
                {
                    mRouteEnd = true;
                    return true;
                }

                // Jezeli odległość od ostatego punktu, od którego mierzony czas jest mniejsza niż 100m
                // nie przeliczaj trasy
                if (LonLat.GetLen(new LonLat(actPoint.Longitude, actPoint.Latitude), new LonLat(mSource.Longitude, mSource.Latitude)) < 0.1)
                {
                    mLastPoint = lastPoint;
                    return true;
                }

                // Only the newest point is kept. A point that has not been used yet is
                // overwritten, and the worker later calculates from whatever is here.
                mNewSource = actPoint;
                mLastPoint = lastPoint;
            }

            return true;
        }

        /// <summary>
        /// Ciało wątku obliczajacego trase
        /// </summary>
        private void RefreshRoute()
        {
            // The whole calculation runs under mLocker, so the Route, RouteEnd and DestList
            // getters block while the map is calculating.
            lock (mLocker)
            {
                if (mRoute == null || mRouteEnd || mNewSource == null)
                {
                    return;
                }

                // lista wszystkich punktów docelowych
                List<PositionPoint> destList = new List<PositionPoint>();

                foreach(TargetPoint item in mDestList)
                {
                    destList.Add(item.Point);
                }

                // Wyliczanie trasy
                RouteInformation route = CalcRoute(mNewSource, destList);

                // On failure mNewSource is kept, so the same point is retried on the next worker
                // loop.
                if (route == null)
                {
                    return;
                }

                // Ustalenie danych
                SetSegmentsData(route.Itinerary);

                // Nowe dane
                mRoute = route;
                mSource = mNewSource;
                // Clearing the point marks it as used. The worker then idles until RefreshRoute
                // supplies a point that is far enough away.
                mNewSource = null;
            }
        }


        /// <summary>
        /// Kasowanie trasy . usunięcie reference
        /// </summary>
        public void ClearRoute()
        {
            lock (mLocker)
            {
                mRouteEnd = false;
                mRoute = null;
                mSource = null;
                // This empties the list in place, so any list obtained earlier through DestList is
                // emptied as well.
                mDestList.Clear();
            }
        }


        /// <summary>
        /// Wyliczanie trasy . Zakłąldamy tryb analityczno-statystyczny
        /// </summary>
        /// <param name="source">POczątek trasy</param>
        /// <param name="destList">Koniec trasy</param>
        /// <returns></returns>
        private RouteInformation CalcRoute(PositionPoint source, List<PositionPoint> destList)
        {
            // lista wszystkich punktów
            List<PositionPoint> list = new List<PositionPoint>();
            // The current position goes first, followed by the targets in order. The itinerary's
            // destination rows therefore follow the same order as mDestList.
            list.Add(source);
            foreach(PositionPoint item in destList)
            {
                list.Add(item);
            }

            // Informacja do planowania trasy
            RouteCalculateTypes type = (RouteCalculateTypes)((XMLDocSupport)AGS.Config).GetValue("/Main/RoutePlan/RouteCalculateType", (int)RouteCalculateTypes.Fastest);
            VehicleTypes carType = (VehicleTypes)((XMLDocSupport)AGS.Config).GetValue("/Main/RoutePlan/RouteCarType", (int)VehicleTypes.Car);

            // Planowanie trasy
            RouteInformation route = mMapDS.CalculateRoute(list, type, ReturnDataTypes.Itinerary | ReturnDataTypes.Instructions | ReturnDataTypes.GeodeticPath, carType);

            // Błędy kalkulacji dlatego null
            if (route == null)
            {
                return null;
            }

            // Błędy kalkulacji dlatego null
            if (route.Result != CalculateRoadResult.OK)
            {
                return null;
            }

            return route;
        }

        /// <summary>
        ///  Zwraca lokalizacje pzrekazywanych punktów
        /// </summary>
        /// <param name="dest"></param>
        /// <returns></returns>
        private List<TargetPoint> GetDestLocDescription(List<PositionPoint> dest)
        {
            List<PositionPoint> pointsList = new List<PositionPoint>();
            pointsList.AddRange(dest);

            // Wyliczanie lokalizacji punktów
            List<PointDescription> locList = mMapDS.Degeocode(pointsList);
            List<TargetPoint> outList = new List<TargetPoint>();
            
            // Błąd
            if (locList == null)
            {
                return null;
            }

            // Nie ma punktów docelowych w dostarczon}j liście
            if(dest == null)
            {
                return null;
            }

            // Błąd
            if (locList.Count != dest.Count)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, "Status tabelaryczny - planowanie trasy. Degeocode() zwróciła różną ilość rekordów niż wejściowa ilość współrzędnych." );
                return null;
            }

            int sortId = 0;

            foreach (PositionPoint point in dest)
            {

                TargetPoint newPoint = new TargetPoint();
                newPoint.Point = point;

                newPoint.Description = locList[sortId++];
                outList.Add(newPoint);
            }

            return outList;
        }

        /// <summary>
        /// Ustawienie danych na wyliczoncyh segmeantch
        /// </summary>
        /// <param name="itList"></param>
        private void SetSegmentsData(List<RouteItinerary> itList)
        {
            // Distances and times are written back into the TargetPoint objects held in mDestList.
            // Callers must assign mDestList before calling this, and the caller must hold mLocker.
            int destCount = mDestList.Count;
            int destId = 0;

            int itCount = itList.Count;

            RouteItinerary item = null;

            for (int i = 0; i < itCount; i++)
            {
                item = itList[i];

                // Wiersz z punktem docelowym. DEstProcedure czy inne
                if (item.Type == ItineraryType.ArriveWaypoint && destCount > destId)
                {
                    TargetPoint target = mDestList[destId++];
                    // EntryDistance is divided by 1000, so 12500 becomes 12.5.
                    target.TotalDistance = (double)item.EntryDistance / 1000;
                    // EntryTime is a fraction of a day turned into whole seconds, so 0.5 becomes
                    // 43200 s. The cast truncates.
                    target.TotalTime = (int)(item.EntryTime * 24 * 60 * 60);                    
                }
            }
        }
    }

    /// <summary>
    /// Punkt docelowy, posiada rozszerzenia.
    /// </summary>
    public class TargetPoint
    {
        /// <summary>
        /// Punkt globalnych kordynatów
        /// </summary>
        public PositionPoint Point;

        /// <summary>
        /// Całkowity dystans bez punktów poprednich
        /// </summary>
        public double TotalDistance;
        /// <summary>
        /// Całkowity czas dojazdu od początków planowania bez punktóc poprzednich w sekundach
        /// </summary>
        public int TotalTime;

        /// <summary>
        /// string godziny wyliczany na podstawie daty i #TotalTime#
        /// </summary>
        public string Hour 
        { 
            get 
            {
                // The value is based on the current clock at the moment of reading, so the
                // displayed hour moves forward as time passes even when the route does not change.
                DateTime date = DateTime.Now.AddSeconds(TotalTime);
                return date.ToShortTimeString();
            } 
        }

        /// <summary>
        /// Opisowa lokalziacja
        /// </summary>
        public PointDescription Description;
    }
}
