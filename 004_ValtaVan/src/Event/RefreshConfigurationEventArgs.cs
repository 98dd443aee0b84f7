/*
 * Handler signature with no payload: subscribers get just the sender and EventArgs.
 */
using System;

namespace ValtaVan.Event
{
    public delegate void RefreshConfigurationEventHandler(object source, System.EventArgs e);
}
