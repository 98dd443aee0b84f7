/*
 * Handler signature whose events carry only a sender and a plain EventArgs.
 */
using System;

namespace ValtaVan.Event
{
    public delegate void RefreshCalibrationEventHandler(object source, System.EventArgs e);
}
