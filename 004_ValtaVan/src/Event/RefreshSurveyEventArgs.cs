/*
 * Handler signature with no custom data, only the sender and an EventArgs.
 */
using System;

namespace ValtaVan.Event
{
    public delegate void RefreshSurveyEventHandler(object source, System.EventArgs e);
}
