using System;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Diagnostics;



namespace BREWTools.UITest.Common
{
   /// <summary>
   /// Wrapper class over Microsoft UIAutomation framework.
   /// </summary>
	public class UIAutomationWrapper
	{
		AutomationElement _aeAppWindow = null;
		private const int TIMEOUT_PERIOD = 100;
		private const int WAIT_CNT_APP = 100;
		private const int WAIT_CNT = 50;

      /// <summary>
      /// Gets Element representing application window 
      /// </summary>
		public AutomationElement AEAppWinProp
		{
			get { return _aeAppWindow; }
		}

      /// <summary>
      /// Locates/Launches desktop application and holds AutomationElement representing it's main window. 
      /// Does timely retries for location window for configured time.
      /// Throws exception if the application window not located.
      /// <param name="executablePath">Absolute path of the desktop application executable</param>
      /// <param name="milliSecs">time(milliseconds) to wait before each retries in locating window</param>
      /// <param name="windowsCaption">Windows captain of the application to identify the element in the UI spy</param>
      /// </summary>
   public UIAutomationWrapper(string executablePath, int milliSecs, string windowsCaption)
      {
         // Initialize retry count
         int iRetryCnt = 0;

         // The search runs by caption and by the started process's Id, so a top-level window
         // already open with the same caption in another instance is not picked up instead of the
         // new one.
         Process myApp = Process.Start(executablePath);
         // This allows up to WAIT_CNT_APP (100) attempts, with a sleep of milliSecs before each
         // one. For example, 500 ms gives about 50 s before the exception. The first search only
         // happens after the first sleep.
         while ((_aeAppWindow == null) && (iRetryCnt < WAIT_CNT_APP))
         {
            //Take nap
            System.Threading.Thread.Sleep(milliSecs);

            // Increment retry count
            ++iRetryCnt;

            // Get Automation element mapped with a applicaiton window
            _aeAppWindow = AutomationElement.RootElement.FindFirst(TreeScope.Children,
               new AndCondition(
                  new PropertyCondition(AutomationElement.NameProperty, windowsCaption),
                  new PropertyCondition(AutomationElement.ProcessIdProperty, myApp.Id)));
         }

         // Release the process handle
         myApp.Dispose();

         // Verify whether window has been located
         if (_aeAppWindow == null)
         {
            // This is reached only after all retries return null. The caption has to match the
            // window's Name exactly and the window has to belong to the started process.
            // TreeScope.Children limits the search to top-level windows directly under the desktop.
            throw new Exception("Couldn't able to locate Application Window: " + executablePath);
         }
        
      }

      /// <summary>
      /// Locates started desktop application and holds AutomationElement representing it's main window. 
      /// Does timely retries for location window for configured time.
      /// Throws exception if the application window not located.
      /// <param name="windowCaption">Windows captain of the application to identify the element in the UI spy</param>
      /// </summary>
      public UIAutomationWrapper(string windowCaption)
      {
         // Initialize retry count
         int iRetryCnt = 0;
         AndCondition searchCriteria;

         // This is a fixed 2 s pause before the first search. It is paid even when the window is
         // already open.
         System.Threading.Thread.Sleep(2000);
         // Adding ControlType.Window keeps a same-named control, such as a label, from being taken
         // for the application window.
         searchCriteria = new AndCondition(
               new PropertyCondition(AutomationElement.NameProperty, windowCaption),
               new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Window));
      
         // This allows up to 100 attempts with 100 ms between them, which adds about 10 s on top
         // of the initial 2 s. TreeScope.Descendants walks the whole desktop tree on every
         // attempt, so each search can take much longer than the sleep.
         while ((_aeAppWindow == null) && (iRetryCnt < WAIT_CNT_APP))
         {
            // Get Automation element mapped with a applicaiton window
            _aeAppWindow = AutomationElement.RootElement.FindFirst(TreeScope.Descendants,searchCriteria); 

		      // Increment retry count
		      ++iRetryCnt;

            // wait for 100 ms for window to be found if not found 
            System.Threading.Thread.Sleep(TIMEOUT_PERIOD);
         }


         // Verify whether window has been located
         if (_aeAppWindow == null)
         {
            // Unlike the other constructors, this message carries no path or caption. The caller
            // has to know which caption was requested.
            throw new Exception("Couldn't able to locate Application Window");
         }

      }

      /// <summary>
      /// Locates/Launches desktop application and holds AutomationElement representing it's main window. 
      /// Does timely retries for location window for configured time.
      /// Throws exception if the application window not located.
      /// <param name="executablePath">Absolute path of the desktop application executable</param>
      /// <param name="milliSecs">time(milliseconds) to wait after each retries in locating window</param>
      /// </summary>
      public UIAutomationWrapper(string executablePath, int milliSecs)
      {
         // Initialize retry count
         int iRetryCnt = 0;

         // The returned Process is kept so that its Id can identify the window. This avoids any
         // dependence on the caption.
         Process myApp = Process.Start(executablePath);
         // The search runs before the sleep here, and the sleep still happens once after a
         // successful search. For example, with milliSecs = 200, a window found on the first
         // attempt still costs 200 ms. The worst case is 100 × 200 ms = 20 s.
         while ((_aeAppWindow == null) && (iRetryCnt < WAIT_CNT_APP))
         {
            

            // Increment retry count
            ++iRetryCnt;

            // Get Automation element mapped with a applicaiton window
            _aeAppWindow = AutomationElement.RootElement.FindFirst(TreeScope.Children,
               new PropertyCondition(AutomationElement.ProcessIdProperty, myApp.Id));

            //Take nap
            System.Threading.Thread.Sleep(milliSecs);
         }

         // Release the process handle
         myApp.Dispose();

         // Verify whether window has been located
         if (_aeAppWindow == null)
         {
            // The condition matches only top-level windows owned by the started process Id. A
            // window opened by a different process, such as a launcher's child process, is never
            // matched.
            throw new Exception("Couldn't able to locate Application Window: " + executablePath);
         }

      }

      /// <summary>
      /// Close desktop application's main application window
      /// </summary>
      public void CloseAppWindow()
      {
         // Declare Varables
         WindowPattern objAppWindow = null;
         object objPattern = null;


         // Retrieve window pattern handle of the application window
         for (int iRetryCnt = 0; ((objAppWindow == null) && (iRetryCnt < WAIT_CNT)); ++iRetryCnt)
         {
            // This is retried up to WAIT_CNT (50) times with a 100 ms sleep each time, which
            // allows up to about 5 s for the window to expose WindowPattern. The sleep also runs
            // once after a successful lookup. TryGetCurrentPattern gives false, where
            // GetCurrentPattern would throw, while the window does not expose the pattern yet.
            _aeAppWindow.TryGetCurrentPattern(WindowPattern.Pattern, out objPattern);
            objAppWindow = objPattern as WindowPattern;
            System.Threading.Thread.Sleep(TIMEOUT_PERIOD);
         }

         // Check if the window pattern is found
         if (objAppWindow == null)
         {
            throw new NullReferenceException("Application window does not support WindowPattern");
         }

         // Close Window
         objAppWindow.Close();
      }

      /// <summary>
      /// Resize application window
      /// </summary>
      /// <param name="wState">WindowState enumeration type representing state of the window.</param>
      public void ResizeAppWindow(WindowState wState)
      {
         // The resize works by invoking the window's own caption button rather than through
         // WindowPattern. Because of this, the button names searched for below must match the Name
         // the window exposes for those buttons.
         AutomationElement aeResizeButton = null;
         InvokePattern objResize = null;
         AndCondition searchCriteria = null;


         // Only one of the three buttons is searched for. A window shows Maximize or Restore
         // depending on its current state, so a missing button is reported as the window already
         // being in the requested state.
         switch (wState)
         {
            case WindowState.MaximizeWindow:
               // Search for Maximize button
               searchCriteria = new AndCondition(
                               new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button),
                               new PropertyCondition(AutomationElement.NameProperty, "Maximize"));
               // TreeScope.Descendants means the first button named "Maximize" anywhere inside the
               // window is used. This includes a control inside the client area that has that
               // caption.
               aeResizeButton = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);
               if (aeResizeButton == null)
               {
                  // A not-found button is reported as NullReferenceException with a state message.
                  // Callers that expect this exception type should catch it to tell "already
                  // maximized" apart from other failures.
                  throw new NullReferenceException("Window is already maximized");
               }

               break;
            case WindowState.MinimizeWindow:
               // Search for Minimize button
               searchCriteria = new AndCondition(
                 new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button),
                 new PropertyCondition(AutomationElement.NameProperty, "Minimize"));
               aeResizeButton = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);
               if (aeResizeButton == null)
               {
                  // The exception type and message pattern are the same as in the Maximize case,
                  // so callers can handle all three states the same way.
                  throw new NullReferenceException("Window is already minimized");
               }
               break;
            case WindowState.RestoreWindow:
               // Search for Restore button
               searchCriteria = new AndCondition(
                 new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button),
                 new PropertyCondition(AutomationElement.NameProperty, "Restore"));
               aeResizeButton = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);
               if (aeResizeButton == null)
               {
                  // On a normal-sized window the caption shows Maximize rather than Restore, so
                  // requesting a restore there ends up in this branch.
                  throw new NullReferenceException("Window is already in a Restore position");
               }
               break;
          
         }

          // Get InvokePattern Handle
         objResize = aeResizeButton.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
         // A null pattern is reported as a disabled button. This message is what callers see when
         // the button does not expose InvokePattern.
         if (objResize == null)
         {
            throw new NullReferenceException("Window button is diabled");
         }
         // Click resize button
         objResize.Invoke();
      }

      /// <summary>
      /// Sets string value into the Text boxes on the toolbar
      /// </summary>
      /// <param name="controlPropertyName">Textbox control's property value</param>
      /// <param name="value">value to be filled in the cell</param>
      /// <param name="automationIdProperty">true if controlPropertyName string value is AutomationId property else false</param>
      public void SetTextBoxValue(string controlPropertyName, string value, bool automationIdProperty)
      {
         // Locate the Text Box
         AutomationElement aeValuePattern = null;
         // The ControlType.Edit condition restricts matches to text boxes. A label with the same
         // Name or AutomationId is not picked.
         AndCondition searchCriteria = null;
         ValuePattern objTextBox = null;
         
         // Initialize counter
         int iRetryCnt = 0;

         // By default search for text box
         if (automationIdProperty == true)
         {
             // The automationIdProperty flag only decides which property the caller's string is
             // matched against. Both branches require an Edit control.
             searchCriteria = new AndCondition(
                             new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Edit),
                             new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName));
         }
         else
         {
            searchCriteria = new AndCondition(
                          new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Edit),
                          new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));
         
         }
         // Search for text box
         while ((aeValuePattern == null) && (iRetryCnt < WAIT_CNT_APP))
         {
            // Get Automation element mapped with a Text box
            aeValuePattern = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria );
               

            // Take nap
            System.Threading.Thread.Sleep(TIMEOUT_PERIOD);

            // Increment counter
            ++iRetryCnt;
         }


         // Check if the Element is found
         if (aeValuePattern == null)
         {
             // This is reached after up to 100 attempts × 100 ms, about 10 s. The loop also sleeps
             // 100 ms after a successful search.
             throw new NullReferenceException(controlPropertyName + " Textbox not found, check controlPropertyName & automationIdProperty values");
         }

         // Retrieve ValuePattern handle of the Text box
         objTextBox = aeValuePattern.GetCurrentPattern(ValuePattern.Pattern) as ValuePattern;
         if (objTextBox == null)
         {
             // SetValue is reached only when the Edit exposes ValuePattern. The whole text is
             // replaced, not appended to.
             throw new NullReferenceException(controlPropertyName + " Text box is not enabled.");
         }

         // Set value
         objTextBox.SetValue(value);
      }

      /// <summary>
      /// Return string value in the Text boxes on the toolbar
      /// </summary>
      /// <param name="controlPropertyName">Textbox control's property value</param>
      /// <param name="automationIdProperty">true if 2nd argument is AutomationId property else false</param>
      public string GetTextBoxValue(string controlPropertyName, bool automationIdProperty)
      {
          // Locate the Text Box
          AutomationElement aeValuePattern = null;
          // This reader does a single search with no retry loop. Unlike SetTextBoxValue, a box
          // that appears late makes it throw at once.
          AndCondition searchCriteria = null;
          TextPattern objTextBox;


          // The control is chosen the same way as in SetTextBoxValue, so a setter and getter
          // called with the same arguments refer to the same Edit.
          if (automationIdProperty == true)
          {
              searchCriteria = new AndCondition(
                              new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Edit),
                              new PropertyCondition(AutomationElement.AutomationIdProperty,controlPropertyName));
          }
          else
          {
              searchCriteria = new AndCondition(
                           new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Edit),
                           new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));
             
          }
          
           // Get Automation element mapped with a Text box
           aeValuePattern = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);


         // Check if the Element is found
         if (aeValuePattern == null)
         {
             // The message matches the one in SetTextBoxValue, so a failure does not show whether
             // the read or the write path was taken.
             throw new NullReferenceException(controlPropertyName + " Textbox not found, check controlPropertyName & automationIdProperty values");
         }

         // Retrieve TextPattern handle of the Text box
         objTextBox = aeValuePattern.GetCurrentPattern(TextPattern.Pattern) as TextPattern;
         
         // Check whether the Text box is enabled or not
         if (objTextBox == null)
         {
             // TextPattern is used here, while the setter uses ValuePattern. An Edit must expose
             // TextPattern to be readable through this method.
             throw new NullReferenceException(controlPropertyName + " Text box is not enabled.");
         }

         // Retrieve text box content value
         return objTextBox.DocumentRange.GetText(-1);
      }

      /// <summary>
      /// Invokes the button functionality by clicking it on the application bar.
      /// Throws exception if the button is not found
      /// </summary>
      /// <param name="controlPropertyName">Button control's property value</param>
      /// <param name="automationIdProperty">true if 2nd argument is AutomationId property else false</param>
      /// <param name="desktopScope">True, if the button is on the desktop level window/dialog box else False</param>
      public void ClickButton(string controlPropertyName, bool automationIdProperty, bool desktopScope)
      {
         // Locate the Button
         AutomationElement aeButton = null;
         // The condition is built once and reused on every retry below.
         AndCondition searchCriteria = null;
         InvokePattern objButton;

         // Initialize counter
         int iRetryCnt = 0;

         // By default search for Button by name
         if (automationIdProperty == true)
         {
            // Search for Button  in the application window
             searchCriteria = new AndCondition(
                                 new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button),
                                 new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName));
         }
         else
         {
            // Search for Button  in the application window
             searchCriteria = new AndCondition(
                                    new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button),
                                    new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));

         }

         // This allows up to WAIT_CNT (50) attempts with 100 ms each, about 5 s. That gives
         // dialogs and buttons time to appear after a previous action.
         while ((aeButton == null) && (iRetryCnt < WAIT_CNT))
         {
             //Check if the control located on the desktop window/dialog box
             if (desktopScope == true)
             {
                // With desktopScope the whole desktop tree is searched. This reaches dialogs that
                // are not descendants of the main window, but the first match anywhere on the
                // desktop wins and each attempt is slower.
                aeButton = AutomationElement.RootElement.FindFirst(TreeScope.Descendants,searchCriteria); 
             }
             else
             {
                // Get Automation element mapped with a Button
                aeButton = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);
             }

            // The sleep runs even after a successful search, so every click costs at least 100 ms.
            System.Threading.Thread.Sleep(TIMEOUT_PERIOD);
            ++iRetryCnt;
         }

         // Check if the Element is found
         if (aeButton == null)
         {
             // This is reached only after about 5 s with no match.
             throw new NullReferenceException(controlPropertyName + " Button not found, check controlPropertyName & automationIdProperty values");
         }

         // Retrieve InvokePattern handle of the Button
         objButton = aeButton.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
         if (objButton == null)
         {
             // InvokePattern is required. Toggle buttons or split buttons that do not expose it
             // end up here.
             throw new NullReferenceException(controlPropertyName + " Button is not enabled");
         }

         // Click Button
         objButton.Invoke();
      }

      /// <summary>
      /// Toggles the select/deselect the Checkbox
      /// Throws exception if the check box is not found/active
      /// </summary>
      /// <param name="controlPropertyName">CheckBox control's property value</param>
      /// <param name="state">true, to check the check box else unchecked</param>
      /// <param name="automationIdProperty">True if controlPropertyName string value is AutomationId property else False</param>
      public void ToggleCheckBox(string controlPropertyName, bool state, bool automationIdProperty)
      {
         // Locate the Check Box
         PropertyCondition searchCriteria = null;
         // The search condition below has no control type. Any element with that Name or
         // AutomationId is accepted, and the first one in tree order is used.
         TogglePattern toggleChkCtrl;
         // There is a single search with no retry loop.
         AutomationElement aeChkBox;

          //Checked identification of control using AutomationId or Name property
         if (automationIdProperty == true)
         {
            // Search for Check box in the application window
            searchCriteria = new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName);
         }
         else
         {
            // Search for Check box in the application window
            searchCriteria = new PropertyCondition(AutomationElement.NameProperty, controlPropertyName);
         }

          // Get Automation element mapped with a Check box
         aeChkBox = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);

         // Check if the Element is found
         if (aeChkBox == null)
         {
             // The check box must already be present when this runs.
             throw new NullReferenceException(controlPropertyName + " Check box not found, check controlPropertyName & automationIdProperty values");
         }

         // An element that matches by name but has no TogglePattern ends up at the next check,
         // even if it is visible and enabled.
         toggleChkCtrl = aeChkBox.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;
         if (toggleChkCtrl == null)
         {
             // The message says "not enabled" but also covers elements that are not toggleable.
             throw new NullReferenceException(controlPropertyName + " Check box is not enabled");
         }

         // Set it's selected or not based on state
         if (state == true)
         {
             // The state is checked before toggling, so the call is idempotent: asking for checked
             // on a checked box does nothing.
             if (ToggleState.Off == toggleChkCtrl.Current.ToggleState)
             {
                 // This is a single Toggle. For a three-state box this can move from Off to a
                 // state other than On.
                 toggleChkCtrl.Toggle();
             }
         }
         else
         {
            // Only On is turned off. An Indeterminate box is left unchanged when an unchecked
            // state is requested.
            if (ToggleState.On == toggleChkCtrl.Current.ToggleState)
            {
                // This is a single Toggle from On. A three-state box may land on Indeterminate
                // rather than Off.
                toggleChkCtrl.Toggle();
            }
         }
      }

      /// <summary>
      /// Returns the status of check box
      /// Throws exception if the check box is not found/active
      /// </summary>
      /// <param name="controlPropertyName">Property name of the check box</param>
      /// <param name="automationIdProperty">True if controlPropertyName string value is AutomationId property else False</param>
      /// <returns>Check box status as checked or not</returns>
      public bool CheckBoxStatus(string controlPropertyName, bool automationIdProperty)
      {
         // Locate the Check Box
         PropertyCondition searchCriteria = null;
         // The element is looked up the same way as in ToggleCheckBox, so both methods see the
         // same element for the same arguments.
         TogglePattern toggleChkCtrl;
         // There is a single search with no retry.
         AutomationElement aeChkBox;

          //Checked identification of control using AutomationId or Name property
         if (automationIdProperty == true)
         {
            // Search for Check box in the application window
            searchCriteria = new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName);
         }
         else
         {
            // Search for Check box in the application window
            searchCriteria = new PropertyCondition(AutomationElement.NameProperty, controlPropertyName);
         }

          // Get Automation element mapped with a Check box
         aeChkBox = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);


         // Check if the Element is found
         if (aeChkBox == null)
         {
             // This is thrown at once when the element is not found.
             throw new NullReferenceException(controlPropertyName + " Check box not found, check controlPropertyName & automationIdProperty values");
         }
         // Retrieve TogglePattern handle 
         toggleChkCtrl = aeChkBox.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;
         // The element must expose TogglePattern to report a state.
         if (toggleChkCtrl == null)
         {
             // The message says "not enabled" but covers any element without TogglePattern.
             throw new NullReferenceException(controlPropertyName + " Check box is not enabled");
         }

         // Return status based on the Toggle state
         if (ToggleState.On == toggleChkCtrl.Current.ToggleState)
         {
            // Only ToggleState.On counts as checked.
            return true;
         }
         else
         {
            // Both Off and Indeterminate return false.
            return false;
         }

      }

      /// <summary>
      /// Expands/collapses the tree view item. Throws exception if control not found or active
      /// </summary>
      /// <param name="controlPropertyName">TreeView control's property value</param>
      /// <param name="state">true, to expand the tree node else collapse</param>
      /// <param name="automationIdProperty">True, if 2nd argument is AutomationId property else False</param>
      public void ExpandCollapseTreeView(string controlPropertyName, bool state, bool automationIdProperty)
      {
         // Locate the Tree node
         PropertyCondition searchCriteria = null;
         // The condition has no control type, so the first element with that Name or AutomationId
         // is used, whatever it is.
         AutomationElement aeTreeNode;
         // The tree node must expose ExpandCollapsePattern.
         ExpandCollapsePattern toggleTreeCtrl;

         //Checked identification of control using AutomationId or Name property
         if (automationIdProperty == true)
         {
            // Search for Tree node in the application window
            searchCriteria = new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName);
         }
         else
         {
            // Search for Tree node in the application window
            searchCriteria = new PropertyCondition(AutomationElement.NameProperty, controlPropertyName);
         }

         // Get Automation element mapped with a Tree node
         aeTreeNode = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);

         // Check if the Element is found
         if (aeTreeNode == null)
         {
             // There is a single search with no retry, so the node must already be realized in the
             // tree. Nodes under collapsed parents may not be present yet.
             throw new NullReferenceException(controlPropertyName + " Tree control not found, check controlPropertyName & automationIdProperty values");
         }
         toggleTreeCtrl = aeTreeNode.GetCurrentPattern(ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
         // Check whether the TreeView node is enabled or not
         if (toggleTreeCtrl == null)
         {
             // Leaf-less nodes and elements that are not tree nodes end up here.
             throw new NullReferenceException(controlPropertyName + " Tree control is not enabled");
         }

         // Expand or collapse based on state
         ExpandCollapseState ctrlState =toggleTreeCtrl.Current.ExpandCollapseState;
         // The state is read once before acting, so repeating a request is a no-op.
         if (state == true)
         {
             // Only Collapsed is expanded. PartiallyExpanded and LeafNode are left unchanged.
             if (ctrlState == ExpandCollapseState.Collapsed)
             {
                 // Expanding can make child nodes appear asynchronously. A following lookup of a
                 // child may need its own wait.
                 toggleTreeCtrl.Expand();
             }
         }
         else
         {
             // Only a fully Expanded node is collapsed. PartiallyExpanded is left unchanged.
             if (ctrlState == ExpandCollapseState.Expanded)
             {
                 // Collapse removes descendants from view. AutomationElements obtained from them
                 // before may no longer respond.
                 toggleTreeCtrl.Collapse();
             }
         }
      }


      /// <summary>
      /// Locates and returns UI Element from the Application window. Returns null if the control is not found
      /// </summary>
      /// <param name="controlPropertyName">UI control's property value</param>
      /// <param name="automationIdProperty">True, if 2nd argument is AutomationId property else False</param>
      /// <returns>AutomationElement representing the UI element.</returns>
      public AutomationElement FindUIElement(string controlPropertyName, bool automationIdProperty)
      {
         // Initialize retry count
         int iRetryCnt = 0;

         // Locate the UI control
         PropertyCondition searchCriteria = null;
         // This starts as null so that the loop runs at least once and so that null is returned
         // when nothing is found.
         AutomationElement aeUIControl = null;

         //Checked identification of control using AutomationId or Name property
         if (automationIdProperty == true)
         {
            // Search for control in the application window
            searchCriteria = new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName);
         }
         else
         {
            // Search for control in the application window
            searchCriteria = new PropertyCondition(AutomationElement.NameProperty, controlPropertyName);
         }

         // This allows up to 50 attempts × 100 ms, about 5 s, before giving up.
         while ((aeUIControl == null) && (iRetryCnt < WAIT_CNT))
         {
            // Get Automation element mapped with a UI control
            aeUIControl = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);
            // The sleep also follows a successful search, adding 100 ms to every call.
            System.Threading.Thread.Sleep(TIMEOUT_PERIOD);
            // The counter is incremented after the sleep, so the loop condition sees the updated
            // count on the next check.
            ++iRetryCnt;
         }
         // This returns null instead of throwing. Callers must check the result.
         return aeUIControl;
      }


      /// <summary>
      /// Invokes the Menu and expands it to display sub menu on a application bar or desktop window
      /// </summary>
      /// <param name="controlPropertyName">Menu control's property value</param>
      /// <param name="automationIdProperty">true if 2nd argument is AutomationId property else false</param>
      /// <param name="desktopScope">True, if the menu item lies on a desktop window else False</param>
      public void ExpandMenu(string controlPropertyName, bool automationIdProperty, bool desktopScope)
      {
         // Locate the Menu
         AutomationElement aeMenu = null;
         // The MenuItem type restriction keeps a button or label with the same name from being
         // taken.
         AndCondition searchCriteria = null;
         // Cascading menus expose ExpandCollapsePattern; plain command items do not.
         ExpandCollapsePattern objMenu;

         // By default search for Menu by name
         if (automationIdProperty == true)
         {
            // Search for Menu in the application window
            searchCriteria = new AndCondition(
                                new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.MenuItem),
                                new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName));

         }
         else
         {
             // Search for Menu in the application window
             searchCriteria = new AndCondition(
                                 new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.MenuItem),
                                 new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));
         
         }
         
         //Check if the control located on the desktop window/dialog box
         if (desktopScope == true)
         {
            // There is a single desktop-wide search with no retry. The first matching MenuItem
            // anywhere on the desktop is used.
            aeMenu = AutomationElement.RootElement.FindFirst(TreeScope.Descendants,searchCriteria); 
         }
         else
         {
            // Get Automation element mapped with a Menu
            aeMenu = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);
         }

         // Check if the Element is found
         if (aeMenu == null)
         {
             // The menu must be present at call time. Unlike ClickMenuItem, there is no waiting.
             throw new NullReferenceException(controlPropertyName + " Menu control not found, check controlPropertyName & automationIdProperty values");
         }

         // Retrieve ExpandCollapsePattern of the Menu item
         objMenu = aeMenu.GetCurrentPattern(ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
         
         // Check whether the Menu is enabled or not
         if (objMenu == null)
         {
             // Command items without a submenu end up here. Use ClickMenuItem for those.
             throw new NullReferenceException(controlPropertyName + " Menu control is not enabled");
         }

         // Expand menu item
         objMenu.Expand();
         // The submenu may still be opening when this method returns.
      }


      /// <summary>
      /// Invokes the Menu Item functionality by clicking it on the application bar or desktop window.
      /// Throws exception if the menu is not found. Use ExpandMenu method to expand menu
      /// if it is a cascade menu
      /// </summary>
      /// <param name="controlPropertyName">Menu control's property value</param>
      /// <param name="automationIdProperty">true if 2nd argument is AutomationId property else false</param>
      /// <param name="desktopScope">True, if the menu item lies on a desktop window else False</param>
      public void ClickMenuItem(string controlPropertyName, bool automationIdProperty, bool desktopScope)
      {
         // Locate the Menu item
         AutomationElement aeMenu = null;
         // The search condition is the same as in ExpandMenu, so an item found there can be
         // invoked here.
         AndCondition searchCriteria = null;
         // Clicking needs InvokePattern, which submenu parents may not expose.
         InvokePattern objMenu;

         // Initialize counter
         int iRetryCnt = 0;

         // By default search for Menu item by name
         if (automationIdProperty == true)
         {
            // Search for Menu item in the application window
            searchCriteria = new AndCondition(
                                 new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.MenuItem),
                                 new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName));
         }
         else
         {
             // Search for Menu item in the application window
             searchCriteria = new AndCondition(
                                 new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.MenuItem),
                                 new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));
         
         }
         
         // Search for Menu
         while ((aeMenu == null) && (iRetryCnt < WAIT_CNT))
         {
            //Check if the control located on the desktop window/dialog box
            if (desktopScope == true)
            {
               // The desktop-wide search lets this find items in popup menus, which are often not
               // descendants of the application window.
               aeMenu = AutomationElement.RootElement.FindFirst(TreeScope.Descendants, searchCriteria);
            }
            else
            {
               // Get Automation element mapped with a Menu
               aeMenu = _aeAppWindow.FindFirst(TreeScope.Descendants,searchCriteria); 
                  
            }
            // The retry loop, 50 × 100 ms or about 5 s, gives a submenu opened by ExpandMenu time
            // to appear.
            System.Threading.Thread.Sleep(TIMEOUT_PERIOD);
            // The counter limits the loop to WAIT_CNT attempts.
            ++iRetryCnt;
         }

         // Check if the Element is found
         if (aeMenu == null)
         {
             // This is reached only after all 50 attempts fail.
             throw new NullReferenceException(controlPropertyName + " Menu item not found, check controlPropertyName & automationIdProperty values");
         }

         // Retrieve InvokePattern handle of the Menu item
         objMenu = aeMenu.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
         if (objMenu == null)
         {
             // A disabled menu item or a pure submenu parent can end up here.
             throw new NullReferenceException(controlPropertyName + " Menu item is not enabled");
         }

         // Click menu item
         objMenu.Invoke();
      }


      /// <summary>
      /// Select the item on thespecified UI element control(Tree List, tab control,combox)
      /// Throws exception if the item is not found or active.
      /// </summary>
      /// <param name="controlPropertyName">UI control's control property value.</param>
      /// <param name="automationIdProperty">True, if 2nd argument is AutomationId property else False.</param>
      /// <returns>Returns AutomationElement representing the UI Element value.</returns>
      public AutomationElement SelectUIElement(string controlPropertyName, bool automationIdProperty)
      {
         // Locate the UI Element
         AutomationElement aeElement = null;
         // The condition has no control type. The first element of any type with that Name or
         // AutomationId is used.
         PropertyCondition searchCriteria = null;
         // Selection is done through SelectionItemPattern, which list items, tab items and tree
         // items expose.
         SelectionItemPattern objSelection;

         //Checked identification of control using AutomationId or Name property
         if (automationIdProperty == true)
         {
            // Search for UI Element in the application window
            searchCriteria = new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName);
         }
         else
         {
            // Search for UI Element in the application window
            searchCriteria = new PropertyCondition(AutomationElement.NameProperty, controlPropertyName);
         }

         // Get Automation element mapped with a UI Element
         aeElement = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);

         // Check if the Element is found
         if (aeElement == null)
         {
             // There is a single search with no retry.
             throw new NullReferenceException(controlPropertyName + " UI Element is not found, check controlPropertyName & automationIdProperty values");
         }

         // Retrieve SelectItemPattern handle of the same control
         objSelection = aeElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
         if (objSelection == null)
         {
             // An element that matches by name but is not selectable ends up here.
             throw new NullReferenceException(controlPropertyName + " UI Element is not enabled or it doesn't support SelectionItemPattern");
         }

         // Select the specified item
         objSelection.Select();
         // The element is returned so that callers can operate on the selected item further.
         return aeElement;
      }


      /// <summary>
      /// Locates and selects the first item of the control type passed in the parameters.
      /// Throws exception if the item is not found.
      /// </summary>
      /// <param name="ctrlType">specifies control type value defined in the framework.</param>
      public void SelectUIElement(ControlType ctrlType)
      {
         // Locate the UI Element
         AutomationElement aeElement = null;
         // Only the control type is matched. Name and id are ignored.
         PropertyCondition searchCriteria = null;
         // The first element of ctrlType in tree order is selected. When several exist, the result
         // depends on tree order.
         SelectionItemPattern objSelection;


          // Search for required control type  in the application window
          searchCriteria = new PropertyCondition(AutomationElement.ControlTypeProperty, ctrlType);


         // Get Automation element mapped with the control type
         aeElement = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);

         // Check if the Element is found
         if (aeElement == null)
         {
             // Convert.ToString on a ControlType gives its type name for the message.
             throw new NullReferenceException(Convert.ToString(ctrlType) + " UI Element is not found");
         }

         // Retrieve SelectItemPattern handle of the same control
         objSelection = aeElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
         if (objSelection == null)
         {
             // The control type must be selectable; otherwise this exception is thrown.
             throw new NullReferenceException(Convert.ToString(ctrlType) + " UI Element is not enabled or it doesn't support SelectionItemPattern");
         }

         // Select the specified item
         objSelection.Select();
      }


      /// <summary>
      /// Sends a Key or set of keys to desktop application UI control. Throws exception if keystroke or UI control is invalid.
      /// </summary>
      /// <param name="controlPropertyName">UI control's control property value.</param>
      /// <param name="automationIdProperty">True, if 2nd argument is AutomationId property else False</param>
      /// <param name="keystroke">Keystroke string.</param>
      public void SendKey(string controlPropertyName, bool automationIdProperty, string keystroke)
      {
         // Locate the UI Element
         AutomationElement aeElement = null;
         // The condition has no control type, so any element with that Name or AutomationId
         // receives the keys.
         PropertyCondition searchCriteria = null;

         //Checked identification of control using AutomationId or Name property
         if (automationIdProperty == true)
         {
            // Search for UI Element in the application window
            searchCriteria = new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName);
         }
         else
         {
            // Search for UI Element in the application window
            searchCriteria = new PropertyCondition(AutomationElement.NameProperty, controlPropertyName);
         }

         // Get Automation element mapped with a UI Element
         aeElement = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);

         // Check if the Element is found
         if (aeElement == null)
         {
             // There is a single search with no retry.
             throw new NullReferenceException(controlPropertyName + " UI Element is not found, check controlPropertyName & automationIdProperty values");
         }

         // Set key board focus to that UI control
         aeElement.SetFocus();

         // Send specified Key
         SendKeys.SendWait(keystroke);
      }


      /// <summary>
      /// Sends a Key or set of keys to that desktop application UI control. Throws exception if keystroke is invalid
      /// </summary>
      /// <param name="keystroke">Keystroke string</param>
      public void SendKey( string keystroke)
      {
         // Send specified Key to the control
         SendKeys.SendWait(keystroke);
      }


      /// <summary>
      /// Returns back all the items as string array which are present on the UI element.
      /// Throws exception if the UI element is not found/active.
      /// </summary>
      /// <param name="controlPropertyName">UI control's control property value</param>
      /// <param name="automationIdProperty">True, if 2nd argument is AutomationId property else False</param>
      /// <returns>string array containing listed item </returns>
      public string[] ExpandComboBox(string controlPropertyName, bool automationIdProperty)
      {
         // Locate the Combo Box
         AutomationElement aeElement = null;
         // The ComboBox type restriction keeps this from matching the combo's inner Edit or label.
         AndCondition searchCriteria = null;
         // Expand must succeed before the items can be enumerated, because many combo boxes only
         // create their list elements while open.
         ExpandCollapsePattern objCombo;
         // This holds every descendant exposing SelectionItemPattern, which is the set of list
         // items.
         AutomationElementCollection classElementCollection;
         // The array is sized to the item count. It is an empty array, not null, when no items are
         // found.
         string [] retValues;

         //Checked identification of control using AutomationId or Name property
         if (automationIdProperty == true)
         {
            // Search for ComboBox in the application window
            searchCriteria = new AndCondition(
                                new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ComboBox),
                                new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName));
         }
         else
         {
            // Search for ComboBox in the application window
            searchCriteria = new AndCondition(
                          new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ComboBox),
                          new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));
         
         }

         // Get Automation element mapped with a ComboBox
         aeElement = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);

         // Check if the Element is found
         if (aeElement == null)
         {
             // There is a single search with no retry.
             throw new NullReferenceException(controlPropertyName + " ComboBox control not found, check controlPropertyName & automationIdProperty values");
         }
         // Retrieve ExpandCollapsePattern handle 
         objCombo = aeElement.GetCurrentPattern(ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
         if (objCombo == null)
         {
             // A combo without ExpandCollapsePattern ends up here.
             throw new NullReferenceException(controlPropertyName + " ComboBox control is not enabled");
         }

         // Expand ComboBox
         objCombo.Expand();
         // The 300 ms pause before this search gives the opened list time to populate.
         System.Threading.Thread.Sleep(300);

         // Get the list UI elements
         classElementCollection = aeElement.FindAll(TreeScope.Descendants,
                                new PropertyCondition(AutomationElement.IsSelectionItemPatternAvailableProperty, true));

         // Initialize result collection
         retValues = new string[classElementCollection.Count];
         
         // Get the child names
         for (int i = 0; i < classElementCollection.Count; i++)
         {
            // The combo is left expanded.
            retValues[i] = classElementCollection[i].Current.Name;
         }

         // Return the string value of the element
         return retValues;
         
      }


      /// <summary>
      /// Selects the item in a dropdown specified as second parameter. Throws exception if the combobox is not found/active or drop down item is not found/active.
      /// </summary>
      /// <param name="comboBoxPropertyName">ComboBox control's control property value.</param>
      /// <param name="comboBoxItemPropertyName">ComboBox element in the drop down you want to select.</param>
      /// <param name="comboBoxAutomationIdProperty">True, if comboBoxPropertyName is AutomationId property else False</param>
      /// <param name="dropDownItemautomationIdProperty">True, if comboBoxItemPropertyName is AutomationId property else False</param>
      public void SelectComboBoxElement(string comboBoxPropertyName, string comboBoxItemPropertyName, bool comboBoxAutomationIdProperty, bool dropDownItemautomationIdProperty)
      {
         // Locate the Combo Box
         AutomationElement aeCombo = null;
         // This holds the drop-down item that is selected further below.
         AutomationElement aeElement = null;
         // The drop-down item must expose SelectionItemPattern to be selected.
         SelectionItemPattern objSelection;
         // This condition identifies the combo box itself.
         AndCondition searchCriteria = null;
         // Both branches of the item condition also require IsSelectionItemPatternAvailable, so an
         // item's text label inside the list is not matched.
         AndCondition itemSearchCriteria = null;

         //Checked identification of control using AutomationId or Name property
         if (comboBoxAutomationIdProperty == true)
         {
            // Search for ComboBox in the application window
            searchCriteria = new AndCondition(
                                new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ComboBox),
                                new PropertyCondition(AutomationElement.AutomationIdProperty, comboBoxPropertyName));
         }
         else
         {
            // Search for ComboBox in the application window
            searchCriteria = new AndCondition(
                          new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ComboBox),
                          new PropertyCondition(AutomationElement.NameProperty, comboBoxPropertyName));
         
         }

         // Get Automation element mapped with a ComboBox
         aeCombo = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);
        
         
         //Checked identification of control using AutomationId or Name property
         if (dropDownItemautomationIdProperty == true)
         {
            // Search criteria for the drop down item
            itemSearchCriteria = new AndCondition(
                              new PropertyCondition(AutomationElement.AutomationIdProperty, comboBoxItemPropertyName),
                              new PropertyCondition(AutomationElement.IsSelectionItemPatternAvailableProperty, true));
         }
         else
         {
            // Search criteria for the drop down item
            itemSearchCriteria = new AndCondition(
                          new PropertyCondition(AutomationElement.NameProperty, comboBoxItemPropertyName),
                          new PropertyCondition(AutomationElement.IsSelectionItemPatternAvailableProperty, true));
         }


         // Retrieve ExpandCollapsePattern handle of combobox control
         ExpandCollapsePattern objCombo = null;
            

         // Check if the Element is found
         if (aeCombo == null)
         {
            // The not-found check comes only after both conditions are built. It throws before
            // anything is expanded.
            throw new NullReferenceException(comboBoxPropertyName + " ComboBox control not found, check controlPropertyName & automationIdProperty values");
         }
         // The combo must expose ExpandCollapsePattern so that the list can be opened.
         objCombo = aeCombo.GetCurrentPattern(ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
         if (objCombo == null)
         {
            // This throws before Expand, leaving the combo unchanged.
            throw new NullReferenceException(comboBoxPropertyName + " ComboBox control is not enabled");
         }



         // Expand ComboBox
         objCombo.Expand();
         // The 300 ms pause before the item search gives the opened list time to populate.
         System.Threading.Thread.Sleep(300);



         // Locate the item in ComboBox
         aeElement = aeCombo.FindFirst(TreeScope.Descendants, itemSearchCriteria);

         // Check if the item is found
         if (aeElement == null)
         {
            // The search is limited to the combo's descendants, so a same-named item elsewhere in
            // the window is never picked.
            throw new NullReferenceException(comboBoxItemPropertyName + "Combox Element is not found, check controlPropertyName & automationIdProperty values");
         }

         // Retrieve SelectItemPattern handle of the same control
         objSelection = aeElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;

         // Check if the Element is found
         if (objSelection == null)
         {
            // This check follows the Select-pattern lookup, so the combo is left expanded when it
            // throws.
            throw new NullReferenceException(comboBoxItemPropertyName + "Combox Element is not found, check controlPropertyName & automationIdProperty values");
         }

         

         // Select the specified item
         objSelection.Select();

         // Collapse ComboBox
         objCombo.Collapse();
      }


      /// <summary>
      /// Returns the combobox's selected item as string. Throws exception if comboBox and selected list box 
      /// item can no be located or when they are not active.
      /// </summary>
      /// <param name="controlPropertyName">ComboBox control's control property value</param>
      /// <param name="automationIdProperty">True, if 2nd argument is AutomationId property else False</param>
      /// <returns>Returns selected item as string value</returns>
      public string GetCurrentSelectionInComboBox(string controlPropertyName, bool automationIdProperty)
      {
         //Locate the Combo Box
         AutomationElement aeElement = null;
         // The ComboBox type restriction is the same as in the other combo methods.
         AndCondition searchCriteria = null;
         // Reading the selection uses the combo's SelectionPattern, so the list does not need to
         // be expanded.
         SelectionPattern objCombo;
         // GetSelection returns an array, which is empty when nothing is selected.
         AutomationElement[] classElementCollection;
         // This holds the text returned to the caller.
         string retValue;

         //Checked identification of control using AutomationId or Name property
         if (automationIdProperty == true)
         {
            // Search for ComboBox in the application window
            searchCriteria = new AndCondition(
                                new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ComboBox),
                                new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName));
         }
         else
         {
            // Search for ComboBox in the application window
            searchCriteria = new AndCondition(
                          new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ComboBox),
                          new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));
         
         }

         // Get Automation element mapped with a ComboBox
         aeElement = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);

         // Check if the Element is found
         if (aeElement == null)
         {
             // There is a single search with no retry.
             throw new NullReferenceException(controlPropertyName + " ComboBox control not found, check controlPropertyName & automationIdProperty values");
         }
         // Retrieve SelectionPattern handle 
         objCombo = aeElement.GetCurrentPattern(SelectionPattern.Pattern) as SelectionPattern;
         if (objCombo == null)
         {
             // A combo without SelectionPattern ends up here.
             throw new NullReferenceException(controlPropertyName + " ComboBox control is not enabled");
         }

         //Get the selected item in the combobox
         classElementCollection = objCombo.Current.GetSelection();

         // The default is the empty string, so a combo with no selection returns "" rather than
         // null.
         retValue = String.Empty;

         // Retrieve value of first element
         if (classElementCollection.Length > 0)
         {
            // Only the first selected element is reported, even if the control allows multiple
            // selection.
            retValue = classElementCollection[0].Current.Name;
         }

         // Return the string value of the element
         return retValue;
      }


      /// <summary>
      /// Returns back all the items as string array which are present on the ListBox control UI element.
      /// Throws exception if the UI element is not found/active.
      /// </summary>
      /// <param name="controlPropertyName">Listbox control's control property value.</param>
      /// <param name="automationIdProperty">True, if 2nd argument is AutomationId property else False</param>
      /// <returns>string array containing listed value</returns>
      public string[] GetListBoxItems(string controlPropertyName, bool automationIdProperty)
      {
         // Locate the List Box
         AutomationElement aeElement = null;
         // ControlType.List restricts the match to list boxes.
         AndCondition searchCriteria = null;
         // This holds the descendants exposing SelectionItemPattern, which are the list items.
         AutomationElementCollection classElementCollection;
         // The array is sized to the item count and is empty when there are no items.
         string[]retValues;

         //Checked identification of control using AutomationId or Name property
         if (automationIdProperty == true)
         {
            // Search for ListBox in the application window
            searchCriteria = new AndCondition(
                                new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.List),
                                new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName));
         }
         else
         {
            // Search for ListBox in the application window
            searchCriteria = new AndCondition(
                          new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.List),
                          new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));
         
         }

         // Get Automation element mapped with a ListBox
         aeElement = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);

         // Check if the Element is found
         if (aeElement == null)
         {
             // There is a single search with no retry. Unlike the combo methods, no expansion is
             // needed.
             throw new NullReferenceException(controlPropertyName + " ListBox control not found, check controlPropertyName & automationIdProperty values");
         }
         // Get the list UI elements
         classElementCollection = aeElement.FindAll(TreeScope.Descendants,
                                new PropertyCondition(AutomationElement.IsSelectionItemPatternAvailableProperty, true));
         

         // Initialize result collection
         retValues = new string[classElementCollection.Count];
        
         // Get the child names
         for (int i = 0; i < classElementCollection.Count; i++)
         {
            // Virtualized lists may only report items that are currently realized.
            retValues[i] = classElementCollection[i].Current.Name;
         }

         // Return the string value of the element
         return retValues;

      }


      /// <summary>
      /// Locates and clicks tab specified in the argument. Throws exception if control is not found or in disabled.
      /// </summary>
      /// <param name="controlPropertyName">Tab item control's control property value.</param>
      /// <param name="automationIdProperty">True, if 2nd argument is AutomationId property else False</param>
      public void ClickTabItem(string controlPropertyName, bool automationIdProperty)
      {
         // Locate the Tab item
         AutomationElement aeElement = null;
         // The TabItem type restriction prevents a same-named button from matching.
         AndCondition searchCriteria = null;
         // Standard tab items are selected through SelectionItemPattern. See ClickRibbonTabItem
         // for tabs that only expose InvokePattern.
         SelectionItemPattern objSelection;

         // By default search for Tab item by name
         if (automationIdProperty == true)
         {
            // Search for Tab item in the application window
            searchCriteria = new AndCondition(
                              new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.TabItem),
                              new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName));
         }
         else
         {
             // Search for Tab item in the application window
            searchCriteria = new AndCondition(
                              new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.TabItem),
                              new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));
         
         }

         // Get Automation element mapped with a Tab item
         aeElement = _aeAppWindow.FindFirst(TreeScope.Descendants, searchCriteria);

         // Check if the Element is found
         if (aeElement == null)
         {
             // There is a single search with no retry.
             throw new NullReferenceException(controlPropertyName + " Tab item not found, check controlPropertyName & automationIdProperty values");
         }
         // Retrieve SelectItemPattern handle of the same control
         objSelection = aeElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
         if (objSelection == null)
         {
             // A tab without SelectionItemPattern ends up here. Try ClickRibbonTabItem for such
             // tabs.
             throw new NullReferenceException(controlPropertyName + " Tab item is not enabled");
         }

         // Select the specified item
         objSelection.Select();
      }




      /// <summary>
      /// Invokes/Clicks the tab saying using InvokePattern. Throws exception if the control
      /// is not found or disabled.
      /// </summary>
      /// <param name="controlPropertyName">Tab item control's control property value.</param>
      /// <param name="automationIdProperty">True, if 2nd argument is AutomationId property else False</param>
      public void ClickRibbonTabItem(string controlPropertyName, bool automationIdProperty)
      {
         // Locate the Tab item
         AutomationElement aeTabItem = null;
         // This is the same TabItem condition as in ClickTabItem, but the item is activated
         // through InvokePattern.
         AndCondition searchCriteria = null;
         // Tabs that are invoked rather than selected must expose InvokePattern.
         InvokePattern objTabItem;

         // Initialize counter
         int iRetryCnt = 0;

         // By default search for Tab item by name
         if (automationIdProperty == true)
         {
            // Search for Tab item in the application window
            searchCriteria = new AndCondition(
                                 new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.TabItem),
                                 new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName));
         }
         else
         {
             // Search for Tab item in the application window
             searchCriteria = new AndCondition(
                                 new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.TabItem),
                                 new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));
         
         }
         
         // Search for Tab item
         while ((aeTabItem == null) && (iRetryCnt < WAIT_CNT))
         {
            
            // Get Automation element mapped with a Tab item
            aeTabItem = _aeAppWindow.FindFirst(TreeScope.Descendants,searchCriteria); 
                  
            
            // This allows up to 50 attempts × 100 ms, about 5 s. It sleeps even after a successful
            // search.
            System.Threading.Thread.Sleep(TIMEOUT_PERIOD);
            // The counter limits the loop to WAIT_CNT attempts.
            ++iRetryCnt;
         }

         // Check if the Element is found
         if (aeTabItem == null)
         {
             // This is reached only after all attempts fail.
             throw new NullReferenceException(controlPropertyName + " Tab item not found, check controlPropertyName & automationIdProperty values");
         }

         // Retrieve InvokePattern handle of the Tab item
         objTabItem = aeTabItem.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
         if (objTabItem == null)
         {
             // A tab exposing only SelectionItemPattern ends up here. Use ClickTabItem for those.
             throw new NullReferenceException(controlPropertyName + " Tab item is not enabled");
         }

         // Click tab item
         objTabItem.Invoke();
      }

      /// <summary>
      /// Clicks the HyperLink(given by controlPropertyName). Throws exception if the Hyperlink
      /// is not found or disabled.
      /// </summary>
      /// <param name="controlPropertyName">HyperLink control's control property value.</param>
      /// <param name="automationIdProperty">True, if 2nd argument is AutomationId property else False</param>
      public void ClickHyperLink(string controlPropertyName, bool automationIdProperty)
      {
         // Locate the HyperLink
         AutomationElement aeHyperLink = null;
         // The Hyperlink type restriction keeps plain text with the same name from matching.
         AndCondition searchCriteria = null;
         // The link is activated through InvokePattern.
         InvokePattern objHyperLink;

         
        
         // By default search for HyperLink by name
         if (automationIdProperty == true)
         {
            // Search for HyperLink in the application window
            searchCriteria = new AndCondition(
                                 new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Hyperlink),
                                 new PropertyCondition(AutomationElement.AutomationIdProperty, controlPropertyName));
         }
         else
         {
             // Search for HyperLink in the application window
             searchCriteria = new AndCondition(
                                 new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Hyperlink),
                                 new PropertyCondition(AutomationElement.NameProperty, controlPropertyName));
         
         }

          // Get Automation element mapped with a HyperLink
         aeHyperLink = _aeAppWindow.FindFirst(TreeScope.Descendants,searchCriteria); 
         
         // Check if the Element is found
         if (aeHyperLink == null)
         {
             // There is a single search with no retry, so the link must already be present.
             throw new NullReferenceException(controlPropertyName + " HyperLink item not found, check controlPropertyName & automationIdProperty values");
         }

         // Retrieve InvokePattern handle of the HyperLink
         objHyperLink = aeHyperLink.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
         if (objHyperLink == null)
         {
             // A link without InvokePattern ends up here.
             throw new NullReferenceException(controlPropertyName + " HyperLink item is not enabled");
         }

         // Click hyperlink
         objHyperLink.Invoke();
      }
      
    }
}
