/*
 * Handler signature for events that deliver a SurveyImportEventArgs with the sender.
 */
namespace ValtaVan.Event
{
    public delegate void SurveyImportEventHandler(object source, SurveyImportEventArgs e);
}
