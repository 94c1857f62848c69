using System;
using System.IO;
using System.Windows.Forms;
using JaldeMex.DtmGuiLibrary;
using ModbusCommDTM;
using StandInHost;

namespace Example
{
  /// <summary>
  /// Does the host's part for the Modbus TCP editor: the stand-in DTM on the editor's device
  /// description with two child devices on its channel, the editor in a window. With the argument
  /// AddressTable it starts the address table editor.
  /// </summary>
  static class Program
  {
    [STAThread]
    static void Main(string[] args)
    {
      DtmRuntime runtime = new DtmRuntime(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DD Files", "ModbusCommDTM.xml"));
      runtime.Dtm.PrivateDialogEnabled = true;
      runtime.Dtm.Channel.AddChildDevice("Child1", "Modbus TCP device 1", "192.168.1.10").ConnectionCount = 1;
      runtime.Dtm.Channel.AddChildDevice("Child2", "Modbus TCP device 2", "192.168.1.11").ConnectionCount = 2;

      StdDtmFormControl editor;
      if (args.Length > 0 && args[0] == "AddressTable")
        editor = new ModbusTCPAddressTable(runtime);
      else
        editor = new ModbusTCP(runtime);

      // The DTM tells the editor it shows of each change to its data set.
      runtime.UserInterface = editor;

      Form form = new Form();
      form.Text = "Modbus TCP";
      form.Size = new System.Drawing.Size(800, 600);
      editor.Dock = DockStyle.Fill;
      form.Controls.Add(editor);
      // A host asks the editor to dispose before the window closes.
      form.FormClosing += (sender, e) => e.Cancel = !editor.GlobalDispose(true);

      editor.DtmInitBeforeReturn();
      editor.SetUserLevel("Planning Engineer");
      Application.Run(form);
    }
  }
}
