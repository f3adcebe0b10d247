using System;

namespace Torlafen.Service
{
	/// <summary>
	/// Parametry do rysowania wykresu wartości parametru podczas odtwarzania trackpointów
	/// </summary>
	public class FrameParameterChartValue
	{
        /// <summary>
        /// Czas trackpointu do rysowania markera
        /// </summary>
        public DateTime Time { get; set; }
        /// <summary>
        /// Wartosc porametu danego trackpointu
        /// </summary>
        public long Value { get; set; }
	}
}
