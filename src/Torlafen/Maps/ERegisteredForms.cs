/*
 * Gives the two registered map forms fixed 16-bit numeric identifiers.
 */
using System;

namespace Torlafen.Maps
{
	public enum ERegisteredForms : UInt16
	{
		FormMainMap = 5001,
		FormReportsMap = 5002
	}
}
