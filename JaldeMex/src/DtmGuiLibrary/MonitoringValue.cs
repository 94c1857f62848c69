using System;

namespace JaldeMex.DtmGuiLibrary
{
  /// <summary>
  /// A request to monitor one parameter at the given refresh time.
  /// </summary>
  public class MonitoringValue
  {
    private int parameterHandle;
    private TimeSpan refreshTime;

    public MonitoringValue(int parameterHandle, TimeSpan refreshTime)
    {
      this.parameterHandle = parameterHandle;
      this.refreshTime = refreshTime;
    }

    public int ParameterHandle
    {
      get { return parameterHandle; }
    }

    public TimeSpan RefreshTime
    {
      get { return refreshTime; }
    }
  }
}
