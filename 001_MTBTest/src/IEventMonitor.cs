/*
 * Contract pairing a settable enabled flag with a named-event method taking any values.
 */
namespace MTBTest {
  public interface IEventMonitor {
    bool EventMonitoringEnabled { get; set; }
    void MonitorEvent(string eventName, params object[] values);
  }


}
