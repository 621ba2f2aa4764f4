// Stand-in for UI Automation's AutomationElement (System.Windows.Automation), which Mono lacks.
// The desktop is the root; its children are the top-level X windows that the window manager
// lists; below a window that is a Form of the calling process come that Form's controls.
using System;
using System.Collections.Generic;

namespace System.Windows.Automation
{
   /// <summary>
   /// How far a search reaches below the element it starts from.
   /// </summary>
   public enum TreeScope
   {
      Children = 2,
      Descendants = 4,
   }

   /// <summary>
   /// An element of the automation tree: the desktop, a window, a caption button or a control.
   /// </summary>
   public abstract class AutomationElement
   {
      public static readonly AutomationProperty NameProperty = new AutomationProperty();
      public static readonly AutomationProperty AutomationIdProperty = new AutomationProperty();
      public static readonly AutomationProperty ControlTypeProperty = new AutomationProperty();
      public static readonly AutomationProperty ProcessIdProperty = new AutomationProperty();
      public static readonly AutomationProperty IsSelectionItemPatternAvailableProperty = new AutomationProperty();

      /// <summary>
      /// Gets the desktop, whose children are the top-level windows.
      /// </summary>
      public static AutomationElement RootElement
      {
         get { return new DesktopElement(); }
      }

      /// <summary>
      /// Gets the element's properties as they are now.
      /// </summary>
      public AutomationElementInformation Current
      {
         get { return new AutomationElementInformation(this); }
      }

      /// <summary>
      /// Returns the first element in the scope that satisfies the condition, or null.
      /// </summary>
      public AutomationElement FindFirst(TreeScope scope, Condition condition)
      {
         List<AutomationElement> found = new List<AutomationElement>();
         Collect(scope, condition, true, found);
         return (found.Count > 0) ? found[0] : null;
      }

      /// <summary>
      /// Returns every element in the scope that satisfies the condition, in tree order.
      /// </summary>
      public AutomationElementCollection FindAll(TreeScope scope, Condition condition)
      {
         List<AutomationElement> found = new List<AutomationElement>();
         Collect(scope, condition, false, found);
         return new AutomationElementCollection(found);
      }

      /// <summary>
      /// Returns the pattern object when the element supports the pattern, else null.
      /// </summary>
      public object GetCurrentPattern(AutomationPattern pattern)
      {
         return Supports(pattern) ? pattern.CreateFor(this) : null;
      }

      /// <summary>
      /// Gives the pattern object and true when the element supports the pattern, else null and false.
      /// </summary>
      public bool TryGetCurrentPattern(AutomationPattern pattern, out object patternObject)
      {
         patternObject = GetCurrentPattern(pattern);
         return patternObject != null;
      }

      /// <summary>
      /// Gives the element the keyboard focus.
      /// </summary>
      public void SetFocus()
      {
         Focus();
      }

      // Walks the children depth first; returns true once the first match is enough.
      private bool Collect(TreeScope scope, Condition condition, bool firstOnly, List<AutomationElement> found)
      {
         foreach (AutomationElement child in GetChildren())
         {
            if (condition.Matches(child))
            {
               found.Add(child);
               if (firstOnly)
               {
                  return true;
               }
            }
            if ((scope == TreeScope.Descendants) && child.Collect(scope, condition, firstOnly, found))
            {
               return true;
            }
         }
         return false;
      }

      internal abstract object GetPropertyValue(AutomationProperty property);

      internal abstract List<AutomationElement> GetChildren();

      internal abstract bool Supports(AutomationPattern pattern);

      // The patterns' actions; an element overrides those of the patterns it supports.
      internal virtual void Focus() { throw Unsupported(); }
      internal virtual void Invoke() { throw Unsupported(); }
      internal virtual void Close() { throw Unsupported(); }
      internal virtual void SetValue(string value) { throw Unsupported(); }
      internal virtual string GetText() { throw Unsupported(); }
      internal virtual ToggleState GetToggleState() { throw Unsupported(); }
      internal virtual void Toggle() { throw Unsupported(); }
      internal virtual ExpandCollapseState GetExpandCollapseState() { throw Unsupported(); }
      internal virtual void Expand() { throw Unsupported(); }
      internal virtual void Collapse() { throw Unsupported(); }
      internal virtual void Select() { throw Unsupported(); }
      internal virtual AutomationElement[] GetSelection() { throw Unsupported(); }

      private static InvalidOperationException Unsupported()
      {
         return new InvalidOperationException("The element does not support this operation.");
      }
   }

   /// <summary>
   /// The properties of an element, read when asked.
   /// </summary>
   public struct AutomationElementInformation
   {
      private readonly AutomationElement _element;

      internal AutomationElementInformation(AutomationElement element)
      {
         _element = element;
      }

      public string Name
      {
         get { return (string)_element.GetPropertyValue(AutomationElement.NameProperty); }
      }
   }

   /// <summary>
   /// The elements that FindAll returned.
   /// </summary>
   public class AutomationElementCollection
   {
      private readonly List<AutomationElement> _elements;

      internal AutomationElementCollection(List<AutomationElement> elements)
      {
         _elements = elements;
      }

      public int Count
      {
         get { return _elements.Count; }
      }

      public AutomationElement this[int index]
      {
         get { return _elements[index]; }
      }
   }
}
