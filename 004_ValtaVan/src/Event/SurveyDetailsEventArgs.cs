/*
 * Handler signature for events that deliver a SurveyDetailsEventArgs with the sender.
 */
using ValtaVan.CALVERENData;

namespace ValtaVan.Event
{
    public delegate void SurveyDetailsEventHandler(object source, SurveyDetailsEventArgs e);
}
