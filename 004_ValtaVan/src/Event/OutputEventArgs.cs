/*
 * Handler signature for events raised with an OutputEventArgs and sender.
 */
namespace ValtaVan.Event
{
    public delegate void OutputEventHandler(object source, OutputEventArgs e);
}
