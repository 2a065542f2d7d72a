namespace Textbausteine.TP.Events
{
    /// <summary>
    /// Base of the events that IEventAggregator hands out.
    /// </summary>
    public abstract class EventBase
    {
    }
}
