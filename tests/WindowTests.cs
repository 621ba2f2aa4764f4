/*
 * Checks how UIAutomationWrapper gets hold of the sample application's window: by launching the
 * executable, with or without a caption, or by caption alone for a Form already open in this
 * process, and then closing, maximizing, restoring and minimizing it. Launched processes are
 * recognized by their /proc command line, and Dispose kills any that a test left running, so each
 * test starts with none launched.
 */
using System;
using System.Windows.Forms;
using SampleApplication;
using Xunit;

namespace BREWTools.UITest.Common.Tests
{
   /// <summary>
   /// Launching or finding the window, closing and resizing it.
   /// </summary>
   public class WindowTests : IDisposable
   {
      public void Dispose()
      {
         // Runs after each test, even a failing one, so a left-over application cannot add a
         // second window with the same caption for the next test.
         SampleWindow.KillLaunched();
      }

      [Fact]
      public void LaunchFindsTheStartedWindowByCaption()
      {
         UIAutomationWrapper wrapper = new UIAutomationWrapper(SampleWindow.ExecutablePath, 200, SampleForm.Caption);

         Assert.Equal(SampleForm.Caption, wrapper.AEAppWinProp.Current.Name);
         // Exactly one sample process must be running, so the launch starts the application only
         // once.
         Assert.Single(SampleWindow.LaunchedProcesses());
      }

      [Fact]
      public void LaunchThrowsWhenNoWindowHasTheCaption()
      {
         // With no window of that caption the constructor throws a plain Exception whose message
         // names the executable path, not the caption.
         Exception error = Assert.Throws<Exception>(() => new UIAutomationWrapper(SampleWindow.ExecutablePath, 10, "No such caption"));

         Assert.Equal("Couldn't able to locate Application Window: " + SampleWindow.ExecutablePath, error.Message);
      }

      [Fact]
      public void LaunchFindsTheWindowOfTheStartedProcess()
      {
         // Without a caption the window is taken from the started application and still carries
         // the Form's caption.
         UIAutomationWrapper wrapper = new UIAutomationWrapper(SampleWindow.ExecutablePath, 200);

         Assert.Equal(SampleForm.Caption, wrapper.AEAppWinProp.Current.Name);
      }

      [Fact]
      public void CloseEndsTheLaunchedApplication()
      {
         UIAutomationWrapper wrapper = new UIAutomationWrapper(SampleWindow.ExecutablePath, 200);

         wrapper.CloseAppWindow();

         // Closing is only a request to the window, so the test polls until no sample process
         // remains.
         SampleWindow.WaitUntil(() => SampleWindow.LaunchedProcesses().Length == 0, "the application ended");
      }

      [Fact]
      public void FindsAnOpenWindowByCaption()
      {
         // No process is launched here: the Form runs in the test's own process, and the using
         // block closes it before Dispose looks for launched processes.
         using (SampleWindow window = new SampleWindow())
         {
            UIAutomationWrapper wrapper = new UIAutomationWrapper(SampleForm.Caption);

            Assert.Equal(SampleForm.Caption, wrapper.AEAppWinProp.Current.Name);
         }
      }

      [Fact]
      public void ResizeMaximizesRestoresAndMinimizesTheWindow()
      {
         using (SampleWindow window = new SampleWindow())
         {
            UIAutomationWrapper wrapper = new UIAutomationWrapper(SampleForm.Caption);
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            int normalWidth = window.Read(() => window.Form.Width);

            // A Form that is neither maximized nor minimized refuses a restore with a
            // NullReferenceException carrying this message; the same rule is checked for maximize
            // and minimize below.
            Assert.Equal("Window is already in a Restore position",
               Assert.Throws<NullReferenceException>(() => wrapper.ResizeAppWindow(WindowState.RestoreWindow)).Message);
            wrapper.ResizeAppWindow(WindowState.MaximizeWindow);
            // The window manager applies the state later, so widths are polled; a maximized Form
            // is at least as wide as the primary screen.
            SampleWindow.WaitUntil(() => window.Read(() => window.Form.Width) >= screenWidth, "the window filled the screen");
            Assert.Equal("Window is already maximized",
               Assert.Throws<NullReferenceException>(() => wrapper.ResizeAppWindow(WindowState.MaximizeWindow)).Message);

            wrapper.ResizeAppWindow(WindowState.RestoreWindow);
            // A restored Form must get back the exact width read before it was maximized.
            SampleWindow.WaitUntil(() => window.Read(() => window.Form.Width) == normalWidth, "the window got its size back");

            wrapper.ResizeAppWindow(WindowState.MinimizeWindow);
            SampleWindow.WaitUntil(() => window.Read(() => window.Form.WindowState) == FormWindowState.Minimized, "the window was minimized");
            Assert.Equal("Window is already minimized",
               Assert.Throws<NullReferenceException>(() => wrapper.ResizeAppWindow(WindowState.MinimizeWindow)).Message);
            // Restoring from minimized is checked by WindowState rather than by width.
            wrapper.ResizeAppWindow(WindowState.RestoreWindow);
            SampleWindow.WaitUntil(() => window.Read(() => window.Form.WindowState) == FormWindowState.Normal, "the window was restored");
         }
      }
   }
}
