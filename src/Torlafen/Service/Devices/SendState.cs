namespace Torlafen.Service.Devices
{
	/// <summary>
	/// Przechowuje stan wysyłania danych: SENDING  SENDED  ERROR
	/// </summary>
	internal enum SendState
	{
		/// <summary>
		/// dane są w trakcie wysyłania => ETAP 1
		/// </summary>
		Sending,
		/// <summary>
		/// wysłano do serwera dane => ETAP 2, do monitu o wysłaniu do serwerów
		/// </summary>
		Sended,
		/// <summary>
		/// serwer potwierdził wysłanie danych do urządzenia (to samo co Sended)
		/// </summary>
		OK = Sended,
		/// <summary>
		/// wystąpił błąd w trakcie wysyłania danych do serwera => ETAP 3(fail), proces wysyła do nowego serwera
		/// </summary>
		Error
	}
}
