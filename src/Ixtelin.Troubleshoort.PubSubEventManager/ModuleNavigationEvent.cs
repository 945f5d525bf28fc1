/*
 * Declares a Prism pub/sub event type whose payload is a string.
 */
using Prism.Events;

namespace Ixtelin.Troubleshoort.PubSubEventManager
{
    public class ModuleNavigationEvent : PubSubEvent<string>
    {
    }
}
