using System;

namespace Torlafen.MapInterface
{
    /// <summary>
    /// Inny element znaleziony przy odwróconym geokodowaniu
    /// </summary>
    public class OtherElement
    {
        /// <summary>
        /// Nazwa znalezionego elementu
        /// </summary>
        public string Name = "";
        /// <summary>
        /// Pozycja znalezionego elementu
        /// </summary>
        public PositionPoint Position = new PositionPoint();
        /// <summary>
        /// Odległość w m od punktu do którego był szukany element .
        /// </summary>
        public double Length = -1;
        /// <summary>
        /// Indeks punktu do którego należy ten element
        /// </summary>
        public int PointIndex = -1;
        /// <summary>
        /// Nazwa warstwy z której został zaczerpnięty ten element
        /// </summary>
        public string LayerName = "";

    }

    /// <summary>
    /// Opisuje nazwany punkt oraz jego pozycję w sposób pośredni, czyli przez identyfikator
    /// bądź wielkośc albo tego i tego.
    /// </summary>
    public class NamedPoint
    {
        /// <summary>
        /// Opisuje nazwę obiektu, jeżeli nazwa jest nieokreślona ciągle pozostaje pustym ciągiem.
        /// </summary>
        public string Name = "";
        /// <summary>
        /// Położenie punktu geograficznego określone głównie na drodze znajdywania.
        /// </summary>
        public PositionPoint Position = new PositionPoint();
        /// <summary>
        /// Opisuje długość danego punktu wyznaczoną najczęściej jako ruch po znalezionej
        /// najbliższej ulicy. Liczona w metrach ([m]).
        /// </summary>
        public double Lenght = -1;
        /// <summary>
        /// Opisuje kategorię obiektu.
        /// </summary>
        public string Category = "";
        /// <summary>
        /// Identyfikator obiektu.
        /// </summary>
        public int ID = -1;

        /// <summary>
        /// Returns only the name, which is "" when the point has no name, so unnamed points display
        /// as empty text.
        /// </summary>
        public override string ToString()
        {
            // Length, Position and ID are left out of the text form.
            return Name;
        }
    }

    /// <summary>
    /// Opisuje drogę znalezioną w pobliżu punktu geograficznego.
    /// </summary>
    public class RoadPoint
    {
        /// <summary>
        /// Nazwa drogi.
        /// </summary>
        public string Name;
        /// <summary>
        /// Odległość od punktu w metrach ([m]).
        /// </summary>
        public double Lenght;
        /// <summary>
        /// Położenie znalezionego punktu drogi.
        /// </summary>
        public PositionPoint Position = new PositionPoint();
        /// <summary>
        /// Prawda jeżeli droga jest jednokierunkowa.
        /// </summary>
        public bool IsDirectional = false;
        /// <summary>
        /// Prawda jeżeli droga jest przejezdna.
        /// </summary>
        public bool IsPassable = true;
        /// <summary>
        /// Rodzaj drogi.
        /// </summary>
        public RoadType Type = RoadType.Unknown;

        /// <summary>
        /// Name has no initializer here, so this can return null.
        /// </summary>
        public override string ToString()
        {
            // This lets lists of roads display their names directly.
            return Name;
        }
    }
}
