/*
 * Handler signature for events raised with a ReferenceEventArgs and sender.
 */
using System.Windows.Forms;

namespace ValtaVan.Event
{
    public delegate void ReferenceEventHandler(object source, ReferenceEventArgs e);
}
