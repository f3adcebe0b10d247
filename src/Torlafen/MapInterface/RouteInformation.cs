using System;
using System.Collections.Generic;


namespace Torlafen.MapInterface
{
    /// <summary>
    /// Klasa opisuje pojedyńczą trasę w rachunku listy itinerary.
    /// </summary>
    public class RouteItinerary
    {
        /// <summary>
        /// Typ
        /// </summary>
        public ItineraryType Type;
        /// <summary>
        /// Nazwa elementu szerszego zasięgu, drogi międzynarodowej nazwa dłuższa, w innych wypadkach nazwa np. ulicy
        /// </summary>
        public string ItineraryName0;
        /// <summary>
        /// Nazwa elementu szerszego zasięgu, drogi międzynarodowej nazwa krótsza
        /// </summary>
        public string ItineraryName1;
        /// <summary>
        /// Odległość od punktu startu. Dla start = 0, potem - odległość kumlatywna.
        /// </summary>
        public double EntryDistance;
        /// <summary>
        /// Przewidywany czas przejazdu kumlatywny.
        /// </summary>
        public double EntryTime;
        /// <summary>
        /// Przewiywany koszt przejazdu kumlatywny.
        /// </summary>
        public double EntryCost;
        /// <summary>
        /// Pozycja wpisu.
        /// </summary>
        public PositionPoint EntryPosition = new PositionPoint();
    }

    /// <summary>
    /// Opisuje rozszerzone informacje na temat wyznaczonej trasy.
    /// </summary>
    public class RoadResult
    {
        /// <summary>
        /// Opisuje rodzaj drogi, odpowiada pozycji listy dostatcznej do wyznaczenia trasy.
        /// </summary>
        public string RoadType;
        /// <summary>
        /// Długość trasy.
        /// </summary>
        public double Length = 0;
        /// <summary>
        /// Czas przejazdu.
        /// </summary>
        public double Time = 0;
        /// <summary>
        /// W zależności od wybranego modelu spalanie paliwa w [l], rozwiązanie standardowe, w przyadku realnego modelu spalanie w [kWh].
        /// </summary>
        public double FuelCost = 0;
        /// <summary>
        /// Opis kosztów eksploatacji samochodu [kPLN], w przyadku modelu zerowego - 0.
        /// </summary>
        public double VehicleKilometerCost = 0;
        /// <summary>
        /// Koszty eksploatacji samochodu [PLN/godz.] wyliczone przy modelu zerowym - 0.
        /// </summary>
        public double VehicleHourCost = 0;
        /// <summary>
        /// Koszty kierowcy na przejechany 1 [km] dla modelu zerowego - 0.
        /// </summary>
        public double DriverKilometerCost = 0;
        /// <summary>
        /// Koszty kierowcy w czasie 1 [godz.] zgodne z modelem kalkulacji zerowej - 0.
        /// </summary>
        public double DriverHourCost = 0;
    }


    /// <summary>
    /// Klasa opisuje pełny wynik kalkulacji trasy.
    /// </summary>
    public class RouteInformation
    {
        /// <summary>
        /// Koordynaty kolejnych punktów trasy.
        /// </summary>
        public List<PositionPoint> Representation = new List<PositionPoint>();
        /// <summary>
        /// Szczegółowiy opis przejazdu.
        /// </summary>
        public List<RouteItinerary> Itinerary = new List<RouteItinerary>();
        /// <summary>
        /// Szczegółowiu opis spalania paliwa oraz innych kosztów przejazdu aut w rachunku cząstkowym.
        /// </summary>
        public List<RoadResult> RouteResults = new List<RoadResult>();
        /// <summary>
        /// Opisy kolejnych punktów planu przejazdu.
        /// </summary>
        public List<string> PlanEntriesDescription = new List<string>();
        /// <summary>
        /// Całą długość trasy.
        /// </summary>
        public double TotalRouteLength = 0;
        /// <summary>
        /// Przewidywany czas przejazdu.
        /// </summary>
        public double TotalRouteTime = 0;
        /// <summary>
        /// Indeks punktu, do którego nie ma żadnej drogi. 
        /// -1 gdy trasa poprawnie obliczona.
        /// </summary>
        public int UnreachableEntry = -1;
        /// <summary>
        /// Opisuje na jakim fragmencie mapy znajduje się obiekt.
        /// </summary>
        public PositionRegion Bounds = new PositionRegion();
        /// <summary>
        /// Informacja na temat wyniku kalkulacji.
        /// </summary>
        public CalculateRoadResult Result = CalculateRoadResult.CalculateOk;
    } 

    /// <summary>
    /// Opisuje obiekt dookoła jednej logicznej trasy.
    /// </summary>
    public class OptimizedPoint
    {
        /// <summary>
        /// Indeks punktu startowego, wyszukany w oparciu o numer w liście dostarczonej w procesie optymilazyjnym
        /// </summary>
        public int SourceEntryIndex; 
        /// <summary>
        /// Indeks punktu końcowego, indeks listy dostarczony na wejściu celu
        /// </summary>
        public int DestinationEntryIndex; 
        /// <summary>
        /// Wpis na liście lub bezpośrenie assigmentach usunięty.
        /// </summary>
        public bool DroppedEntry = false; 
        /// <summary>
        /// Dzień przypisany do fragmentu drogi
        /// </summary>
        public int DayAssigment = 0; 
        /// <summary>
        /// Kierowca przypisany do fragmentu drogi
        /// </summary>
        public int DriverAssigment = 0; 
    }

    /// <summary>
    /// Szczegółowy wynik wyszukiwania najlepszej trasy.
    /// </summary>
    public class RouteOptimized
    {
        /// <summary>
        /// Opisuje fragmenty optymalnej drogi.
        /// </summary>
        public List<OptimizedPoint> OptimiezedPoints = new List<OptimizedPoint>();
        /// <summary>
        /// Wskazuje na wpis kiedy przerwało engine obliczający trasę.
        /// </summary>
        public int UnreachableEntry = -1;
        /// <summary>
        /// Opis przejazdu bliźniaczy do CalculateRoute z rozbiciem na dni i kierowców.
        /// </summary>
        public RouteInformation RouteInfo = new RouteInformation();
        /// <summary>
        /// Informacja na temat procesu znalezienia optimum.
        /// </summary>
        public OptimizeResult Result = OptimizeResult.OptimizeOk;
    }

    /// <summary>
    /// Pojedyńczy wpis dla kalkulacji trasy.
    /// </summary>
    public class RoadParam
    {
        /// <summary>
        /// Typ drogi identyfikowana strungiem. Dopuszczamy pusty string indentyfikujący drogi oznaczone na niebiskowo.
        /// </summary>
        public string RoadType;
        /// <summary>
        /// Flaga używać czy nie używąc danego fragmentu drogi w procesie wyznaczania trasy.
        /// </summary>
        public bool Use;
        /// <summary>
        /// Szybkość poruszania się zdefiniowana dla danego fragmentu drogi.
        /// </summary>
        public double Speed;
        /// <summary>
        /// Informacja na temat spalania lub opracowania z1km.
        /// </summary>
        public double Combustion;
    }
}
