// Stand-in for the frame application's FDT container (Jigfdt.Fdt100.IDtmEvents), which cannot be had
// here: it records the messages a DTM hands it.
using System.Collections.Generic;
using Jigfdt.Fdt100;

namespace StandInHost
{
  public class FdtContainer : IDtmEvents
  {
    private readonly List<string[]> messages = new List<string[]>();

    /// <summary>Each message as { systemTag, errorMessage }.</summary>
    public List<string[]> Messages
    {
      get { return messages; }
    }

    public bool OnErrorMessage(string systemTag, string errorMessage)
    {
      messages.Add(new string[] { systemTag, errorMessage });
      return true;
    }
  }
}
