/*
 * Handler signature for events that hand a RegisterEventArgs to subscribers.
 */
namespace ValtaVan.Event
{
    public delegate void RegisterEventHandler(object source, RegisterEventArgs e);
}
