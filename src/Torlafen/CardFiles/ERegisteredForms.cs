/*
 * Numeric form identifiers stored as ushort, each set explicitly, running from 1501 to 1509.
 */
namespace Torlafen.CardFiles
{
    public enum ERegisteredForms : ushort
    {
        FCardCars = 1501,
        FormOrgUnit = 1502,
        FPersonals = 1503,
        FUsers = 1504,
        FTrailers = 1505,
        FReservationCars = 1506,
        FMailRep = 1507,
        FSolrinia = 1508,
        FEmpty = 1509
    }
}
