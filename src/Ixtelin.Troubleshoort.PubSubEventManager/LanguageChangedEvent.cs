/*
 * Declares a Prism pub/sub event type whose payload is a Languages value.
 */
using Prism.Events;
using Ixtelin.Welbevia.DiagnoticsTool.Common;

namespace Ixtelin.Troubleshoort.PubSubEventManager
{
    public class LanguageChangedEvent : PubSubEvent<Languages>
    {
    }
}
