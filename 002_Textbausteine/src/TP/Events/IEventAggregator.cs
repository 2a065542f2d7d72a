/*
 * Declares how callers obtain an event object by its type.
 */
using System.Collections.Concurrent;

namespace Textbausteine.TP.Events
{
    public interface IEventAggregator
    {
        /// <summary>
        /// The new() constraint lets implementations create event types themselves.
        /// </summary>
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
