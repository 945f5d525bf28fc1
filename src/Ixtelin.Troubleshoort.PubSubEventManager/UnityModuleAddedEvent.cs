/*
 * Declares a string-payload Prism event; its own type keeps its subscribers separate from
 * ModuleNavigationEvent's.
 */
using Prism.Events;

namespace Ixtelin.Troubleshoort.PubSubEventManager
{
    public class UnityModuleAddedEvent : PubSubEvent<string>
    {
    }
}
