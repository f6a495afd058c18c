/*
 * Declares three Prism pub-sub event types, each carrying an untyped object payload.
 */
using Prism.Events;

namespace BraleRa.Wpf.Utilities.BomEditor
{
    public class AddComponentRequestedEvent : PubSubEvent<object> { }

    public class ExportRequestedEvent : PubSubEvent<object> { }

    public class LoadRequestedEvent : PubSubEvent<object> { }
}
