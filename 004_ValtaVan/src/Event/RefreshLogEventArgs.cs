/*
 * Handler signature passing only the source object and a plain EventArgs.
 */
using System;

namespace ValtaVan.Event
{
    public delegate void RefreshLogEventHandler(object source, System.EventArgs e);
}
