/*
 * Declares UpdateUserEventHandler, the signature for events passing a UserEventArgs with the
 * sender.
 */
using System.Windows.Forms;

using ValtaVan.CALVERENData;

namespace ValtaVan.Event
{
    public delegate void UpdateUserEventHandler(object source, UserEventArgs e);
}
