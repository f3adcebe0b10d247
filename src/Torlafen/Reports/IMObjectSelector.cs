/*
 * Declares a selector that exposes the chosen unit id, vehicle id and object name. It raises an
 * event when the vehicle list is double-clicked and an XPTable selection event when the vehicle
 * changes.
 */
using System;
using XPTable.Models;
using XPTable.Events;

namespace Torlafen.Reports {
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming"
	, "CA1716:IdentifiersShouldNotMatchKeywords"
	, MessageId = "Event"
	, Justification = "All of the event classes in XPTable components ending with word Event.")]
	public interface IMObjectSelector {
    event EventHandler VehiclesListDoubleClick;

    int SelectedUnitId { get; set; }
    int SelectedVehicle { get; set; }
    string SelectedMOName { get; }

    event SelectionEventHandler VehicleChanged;

	}
}
