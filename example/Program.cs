using System;
using System.Threading;
using System.Windows.Forms;
using BREWTools.UITest.Common;

namespace SampleApplication
{
   /// <summary>
   /// Shows the sample application that the library is tried on; with --demo, also drives it.
   /// </summary>
   public static class Program
   {
      [STAThread]
      public static void Main(string[] args)
      {
         SampleForm form = new SampleForm();
         if ((args.Length > 0) && (args[0] == "--demo"))
         {
            // The library is a UI Automation client: it drives the window from a thread of its own.
            Thread demonstration = new Thread(() => Demonstrate(form));
            demonstration.IsBackground = true;
            form.Shown += (sender, e) => demonstration.Start();
         }
         Application.Run(form);
      }

      private static void Demonstrate(SampleForm form)
      {
         UIAutomationWrapper wrapper = new UIAutomationWrapper(SampleForm.Caption);
         wrapper.SetTextBoxValue("nameTextBox", "Hello from the demo", true);
         wrapper.ClickButton("Copy", false, false);
         wrapper.SelectComboBoxElement("colorComboBox", "Green", true, false);

         Console.WriteLine("Text box: " + wrapper.GetTextBoxValue("Name", false));
         Console.WriteLine("Color: " + wrapper.GetCurrentSelectionInComboBox("Color", false));
         Console.WriteLine("Status label: " + form.Invoke((Func<string>)(() => form.StatusLabel.Text)));
         wrapper.CloseAppWindow();
      }
   }
}
