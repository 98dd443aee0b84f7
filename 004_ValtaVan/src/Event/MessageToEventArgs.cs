/*
 * Declares the handler signature for events that pass a MessageToEventArgs with their sender.
 */
using System.Windows.Forms;

namespace ValtaVan.Event
{
    public delegate void MessageToEventHandler(object source, MessageToEventArgs e);
}
