namespace DegeoCacheComm
{
	using FentaTo.Communication;

    //----------------------------------------------
    /// <summary>
    /// Obiekt reprezentujący punkt geograficzny na mapie w notacji TeleAtlas
    /// </summary>
    public class MSG_DegeoLonLat : MsgBase
    {
        /// <summary>
        /// Latitude
        /// </summary>
        public double S_Latitude;
        /// <summary>
        /// Longitude
        /// </summary>
        public double S_Longitude;

        /// <summary>
        /// ClassID dla tego obiektu, zapewnia typowanie obiektu
        /// </summary>
        public static uint ClassID = 0x00001001;
    }
    //----------------------------------------------
	/// <summary>
	/// Klasa przygotowana na nadesłanie adresu do punktu z cache obszaru.
	/// </summary>
	public class MSG_DegeoCacheInfo : MsgBase
	{
        /// <summary>
        /// Gdy punkt znalazł się w cache, ale odległość od ulicy przekroczyła limit.
        /// 0x00 - gdy odległość od najbliższego punktu jest poniżej limitu
        /// 0x01 - gdy odległość od najbliższego punktu jest powyżej limitu
        /// </summary>
		public byte S_Limit = 0;
		/// <summary>
		/// Państwo
		/// </summary>
		public string S_Panstwo = "";
		/// <summary>
		/// Województwo
		/// </summary>
		public string S_Wojewodztwo = "";
		/// <summary>
		/// Miejscowość
		/// </summary>
		public string S_Miejscowosc = "";
		/// <summary>
		/// Ulica
		/// </summary>
		public string S_Ulica = "";
		/// <summary>
		/// Powiat
		/// </summary>
		public string S_Powiat = "";
		/// <summary>
		/// Gmina
		/// </summary>
		public string S_Gmina = "";
		/// <summary>
		/// Kod pocztowy
		/// </summary>
		public string S_Kod = "";
		/// <summary>
		/// Droga
		/// </summary>
		public string S_Droga = "";
		/// <summary>
		/// Numer budynku
		/// </summary>
		public string S_NrBudynku = "";

        /// <summary>
        /// ClassID dla tego obiektu, zapewnia typowanie obiektu
        /// </summary>
        public static uint ClassID = 0x00001002;
    }
    //----------------------------------------------
	/// <summary>
	/// Obiekt zapytania do Cache dla stref odwróconego Degeocode
	/// </summary>
    public class MSG_DegeoCacheRequest : MsgBase
	{
		/// <summary>
		/// Indeks punktu
		/// </summary>
		public int S_PointID;
		/// <summary>
		/// Punkt geograficzny zapytania
		/// </summary>
        public MSG_DegeoLonLat S_DPoint;

        /// <summary>
        /// ClassID dla tego obiektu, zapewnia typowanie obiektu
        /// </summary>
		public static uint ClassID = 0x00001010;
	}
    //----------------------------------------------
    public class MSG_DegeoCacheRequests : MsgBase
    {
        /// <summary>
        /// This is a batch of single requests sent as one message. Each entry carries its own
        /// S_PointID for matching.
        /// </summary>
        public MsgList<MSG_DegeoCacheRequest> S_RequestList;

        /// <summary>
        /// ClassID values identify the message type and must stay unique across these messages.
        /// </summary>
        public static uint ClassID = 0x00001011;
    }
    //----------------------------------------------
    public class MSG_DegeoCacheResult : MsgBase
    {
        /// <summary>
        /// The address data may be null when the point was not found in the cache.
        /// </summary>
        public MSG_DegeoCacheInfo S_DInfo;
        /// <summary>
        /// Indeks punktu zapytania
        /// </summary>
        public int S_PointID = 0;
        /// <summary>
        /// Znalezione w cache
        /// </summary>
        public bool S_FoundInCache = false;
        /// <summary>
        /// Gdy punkt znalazł się w cahe poza limitem odległości.
        /// </summary>
        public bool S_OutsideCache = false;

        /// <summary>
        /// The ID pairs this result with its request by S_PointID, not by position in the list.
        /// </summary>
        public static uint ClassID = 0x00001020;
    }

}
