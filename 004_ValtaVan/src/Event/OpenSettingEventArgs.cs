/*
 * Handler signature for events carrying a SettingEventArgs and their source.
 */
namespace ValtaVan.Event
{
    public delegate void OpenSettingEventHandler(object source, SettingEventArgs e);
}
