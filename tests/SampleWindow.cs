using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SampleApplication;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BREWTools.UITest.Common.Tests
{
   /// <summary>
   /// The sample Form shown in the test's process on a UI thread of its own, closed on Dispose.
   /// </summary>
   internal sealed class SampleWindow : IDisposable
   {
      public static readonly string ExecutablePath = typeof(SampleForm).Assembly.Location;
      public readonly SampleForm Form;
      private readonly Thread _uiThread;

      public SampleWindow()
      {
         SampleForm form = null;
         ManualResetEvent shown = new ManualResetEvent(false);
         _uiThread = new Thread(() =>
         {
            form = new SampleForm();
            form.Shown += (sender, e) => shown.Set();
            Application.Run(form);
         });
         _uiThread.IsBackground = true;
         _uiThread.Start();
         Assert.True(shown.WaitOne(10000), "the sample Form was not shown");
         Form = form;
      }

      /// <summary>
      /// Reads the Form on its UI thread.
      /// </summary>
      public T Read<T>(Func<T> read)
      {
         return (T)Form.Invoke(read);
      }

      public void Dispose()
      {
         if (_uiThread.IsAlive)
         {
            Form.BeginInvoke((Action)(() => Application.ExitThread()));
            _uiThread.Join(5000);
         }
      }

      /// <summary>
      /// Polls the condition for up to five seconds.
      /// </summary>
      public static void WaitUntil(Func<bool> condition, string what)
      {
         Stopwatch watch = Stopwatch.StartNew();
         while (!condition())
         {
            Assert.True(watch.ElapsedMilliseconds < 5000, "timed out waiting until " + what);
            Thread.Sleep(50);
         }
      }

      /// <summary>
      /// The running processes of the sample application (Mono runs them as mono-sgen).
      /// </summary>
      public static Process[] LaunchedProcesses()
      {
         return Process.GetProcesses().Where(process =>
         {
            try
            {
               return File.ReadAllText("/proc/" + process.Id + "/cmdline").Contains(Path.GetFileName(ExecutablePath));
            }
            catch (IOException)
            {
               return false;
            }
         }).ToArray();
      }

      /// <summary>
      /// Ends every launched sample application that a test left running.
      /// </summary>
      public static void KillLaunched()
      {
         foreach (Process process in LaunchedProcesses())
         {
            process.Kill();
            process.WaitForExit(5000);
         }
      }
   }
}
