/*
 * Delegate signature for handlers that receive a sender and GoToReportEventsArgs.
 */
namespace Torlafen.CardFiles.RoadCards.Canvas
{
    public delegate void ClickGoToReport(object sender, GoToReportEventsArgs args);
}
