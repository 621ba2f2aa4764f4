// Part of the UI Automation stand-in: the desktop, its top-level windows and their caption
// buttons, read from and asked of the X desktop and its window manager.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace System.Windows.Automation
{
   /// <summary>
   /// The desktop: its children are the top-level windows of every process.
   /// </summary>
   internal sealed class DesktopElement : AutomationElement
   {
      internal override object GetPropertyValue(AutomationProperty property)
      {
         return (property == NameProperty) ? "Desktop" : null;
      }

      internal override List<AutomationElement> GetChildren()
      {
         List<AutomationElement> windows = new List<AutomationElement>();
         foreach (IntPtr window in X11Desktop.ClientWindows())
         {
            windows.Add(new WindowElement(window));
         }
         return windows;
      }

      internal override bool Supports(AutomationPattern pattern)
      {
         return false;
      }
   }

   /// <summary>
   /// A top-level window: its caption buttons, then, where it is a Form of this process, its controls.
   /// </summary>
   internal sealed class WindowElement : AutomationElement
   {
      private readonly IntPtr _window;

      internal WindowElement(IntPtr window)
      {
         _window = window;
      }

      internal override object GetPropertyValue(AutomationProperty property)
      {
         if (property == NameProperty)
         {
            return X11Desktop.Title(_window);
         }
         if (property == ControlTypeProperty)
         {
            return ControlType.Window;
         }
         if (property == ProcessIdProperty)
         {
            return X11Desktop.ProcessId(_window);
         }
         if (property == IsSelectionItemPatternAvailableProperty)
         {
            return false;
         }
         return "";
      }

      internal override List<AutomationElement> GetChildren()
      {
         bool maximized;
         bool minimized;
         X11Desktop.ReadState(_window, out maximized, out minimized);
         List<AutomationElement> children = new List<AutomationElement>();
         if (!minimized)
         {
            children.Add(new CaptionButtonElement(_window, CaptionButtonElement.Minimize));
         }
         if (!maximized)
         {
            children.Add(new CaptionButtonElement(_window, CaptionButtonElement.Maximize));
         }
         if (maximized || minimized)
         {
            children.Add(new CaptionButtonElement(_window, CaptionButtonElement.Restore));
         }
         // A Mono Form's only X child is the window whose id is Form.Handle.
         foreach (IntPtr child in X11Desktop.Children(_window))
         {
            Form form = Control.FromHandle(child) as Form;
            if (form != null)
            {
               children.AddRange(FormsElement.ChildrenOf(form));
            }
         }
         return children;
      }

      internal override bool Supports(AutomationPattern pattern)
      {
         return pattern == WindowPattern.Pattern;
      }

      internal override void Close()
      {
         X11Desktop.Close(_window);
      }
   }

   /// <summary>
   /// A caption button of a top-level window; invoking it asks the window manager for its state.
   /// </summary>
   internal sealed class CaptionButtonElement : AutomationElement
   {
      internal const string Minimize = "Minimize";
      internal const string Maximize = "Maximize";
      internal const string Restore = "Restore";
      private readonly IntPtr _window;
      private readonly string _name;

      internal CaptionButtonElement(IntPtr window, string name)
      {
         _window = window;
         _name = name;
      }

      internal override object GetPropertyValue(AutomationProperty property)
      {
         if (property == NameProperty)
         {
            return _name;
         }
         // The other properties, its process among them, are the window's.
         return (property == ControlTypeProperty) ? ControlType.Button : new WindowElement(_window).GetPropertyValue(property);
      }

      internal override List<AutomationElement> GetChildren()
      {
         return new List<AutomationElement>();
      }

      internal override bool Supports(AutomationPattern pattern)
      {
         return pattern == InvokePattern.Pattern;
      }

      internal override void Invoke()
      {
         bool maximized;
         bool minimized;
         X11Desktop.ReadState(_window, out maximized, out minimized);
         if (_name == Minimize)
         {
            X11Desktop.Minimize(_window);
         }
         else if (_name == Maximize)
         {
            if (minimized)
            {
               X11Desktop.Activate(_window);
            }
            X11Desktop.SetMaximized(_window, true);
         }
         else if (minimized)
         {
            // Restore brings a minimized window back to the state it had before.
            X11Desktop.Activate(_window);
         }
         else
         {
            X11Desktop.SetMaximized(_window, false);
         }
      }
   }
}
