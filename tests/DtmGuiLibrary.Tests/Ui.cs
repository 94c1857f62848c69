using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using JaldeMex.DtmGuiLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DtmGuiLibrary.Tests
{
  /// <summary>
  /// Runs all Windows Forms code of the tests on one STA thread; exceptions are rethrown to the test.
  /// </summary>
  public static class Ui
  {
    private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

    static Ui()
    {
      Thread thread = new Thread(() =>
      {
        foreach (Action action in queue.GetConsumingEnumerable())
        {
          action();
        }
      });
      thread.IsBackground = true;
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
    }

    public static void Run(Action action)
    {
      Exception error = null;
      using (ManualResetEventSlim done = new ManualResetEventSlim())
      {
        queue.Add(() =>
        {
          try
          {
            action();
          }
          catch (Exception e)
          {
            error = e;
          }
          done.Set();
        });
        done.Wait();
      }
      if (error != null)
      {
        ExceptionDispatchInfo.Capture(error).Throw();
      }
    }

    /// <summary>Lets the message loop of the UI thread handle what is pending (BeginInvoke, events).</summary>
    public static void Pump()
    {
      Run(Application.DoEvents);
    }

    /// <summary>The one control of type T named name below control.</summary>
    public static T Find<T>(Control control, string name) where T : Control
    {
      return (T)control.Controls.Find(name, true).Single();
    }

    /// <summary>The parameter data of the form control's parameter uniqueId; it must be there.</summary>
    public static ParameterData Parameter(DtmFormControl control, string uniqueId)
    {
      ParameterData parameterData;
      ErrorItem error = control.DataManager.GetParameterData(uniqueId, out parameterData);
      Assert.True(error == null, uniqueId + ": " + error);
      return parameterData;
    }

    public static string Data(string name)
    {
      return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
    }
  }
}
