/*
 * Declares the delegate signatures used for the application's events; each takes a source object
 * and either a plain EventArgs or an event-specific argument type.
 */
using System;

namespace ValtaVan.Event
{
    public delegate void FilterEventHandler(object source, FilterEventArgs e);
    public delegate void DepthEventHandler(object source, DepthEventArgs e);
    public delegate void DateTimeEventHandler(object source, DateTimeEventArgs e);
    public delegate void CancelEventHandler(object source, EventArgs e);
    public delegate void CancelThreadEventHandler(object source, EventArgs e);
    public delegate void FieldEventHandler(object source, EventArgs e);
    public delegate void GpsDistanceEventHandler(object source, GpsDistanceEventArgs e);
    public delegate void DeleteAccountEventHandler(object source, EventArgs e);
    public delegate void MessageTextEventHandler(object source, MessageTextEventArgs e);
}
