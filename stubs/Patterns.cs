// Stand-in for UI Automation's control patterns (System.Windows.Automation): each one hands its
// calls to the element that it was got from.

namespace System.Windows.Automation
{
   public enum ToggleState
   {
      Off,
      On,
      Indeterminate,
   }

   public enum ExpandCollapseState
   {
      Collapsed,
      Expanded,
      PartiallyExpanded,
      LeafNode,
   }

   /// <summary>
   /// A top-level window.
   /// </summary>
   public class WindowPattern
   {
      public static readonly AutomationPattern Pattern = new AutomationPattern(element => new WindowPattern(element));
      private readonly AutomationElement _element;

      private WindowPattern(AutomationElement element)
      {
         _element = element;
      }

      /// <summary>
      /// Asks the window to close.
      /// </summary>
      public void Close()
      {
         _element.Close();
      }
   }

   /// <summary>
   /// A control that does one thing when clicked.
   /// </summary>
   public class InvokePattern
   {
      public static readonly AutomationPattern Pattern = new AutomationPattern(element => new InvokePattern(element));
      private readonly AutomationElement _element;

      private InvokePattern(AutomationElement element)
      {
         _element = element;
      }

      /// <summary>
      /// Clicks the control; returns without waiting for what the click does.
      /// </summary>
      public void Invoke()
      {
         _element.Invoke();
      }
   }

   /// <summary>
   /// A control that holds a string value.
   /// </summary>
   public class ValuePattern
   {
      public static readonly AutomationPattern Pattern = new AutomationPattern(element => new ValuePattern(element));
      private readonly AutomationElement _element;

      private ValuePattern(AutomationElement element)
      {
         _element = element;
      }

      public void SetValue(string value)
      {
         _element.SetValue(value);
      }
   }

   /// <summary>
   /// A control that holds text.
   /// </summary>
   public class TextPattern
   {
      public static readonly AutomationPattern Pattern = new AutomationPattern(element => new TextPattern(element));
      private readonly AutomationElement _element;

      private TextPattern(AutomationElement element)
      {
         _element = element;
      }

      public TextPatternRange DocumentRange
      {
         get { return new TextPatternRange(_element); }
      }
   }

   /// <summary>
   /// The whole text of a control.
   /// </summary>
   public class TextPatternRange
   {
      private readonly AutomationElement _element;

      internal TextPatternRange(AutomationElement element)
      {
         _element = element;
      }

      /// <summary>
      /// Returns the text, cut to maxLength characters unless maxLength is -1.
      /// </summary>
      public string GetText(int maxLength)
      {
         string text = _element.GetText();
         return ((maxLength < 0) || (text.Length <= maxLength)) ? text : text.Substring(0, maxLength);
      }
   }

   /// <summary>
   /// A control that cycles through its toggle states.
   /// </summary>
   public class TogglePattern
   {
      public static readonly AutomationPattern Pattern = new AutomationPattern(element => new TogglePattern(element));
      private readonly AutomationElement _element;

      private TogglePattern(AutomationElement element)
      {
         _element = element;
      }

      public TogglePatternInformation Current
      {
         get { return new TogglePatternInformation(_element.GetToggleState()); }
      }

      public void Toggle()
      {
         _element.Toggle();
      }

      public struct TogglePatternInformation
      {
         private readonly ToggleState _toggleState;

         internal TogglePatternInformation(ToggleState toggleState)
         {
            _toggleState = toggleState;
         }

         public ToggleState ToggleState
         {
            get { return _toggleState; }
         }
      }
   }

   /// <summary>
   /// A control that shows or hides its content.
   /// </summary>
   public class ExpandCollapsePattern
   {
      public static readonly AutomationPattern Pattern = new AutomationPattern(element => new ExpandCollapsePattern(element));
      private readonly AutomationElement _element;

      private ExpandCollapsePattern(AutomationElement element)
      {
         _element = element;
      }

      public ExpandCollapsePatternInformation Current
      {
         get { return new ExpandCollapsePatternInformation(_element.GetExpandCollapseState()); }
      }

      public void Expand()
      {
         _element.Expand();
      }

      public void Collapse()
      {
         _element.Collapse();
      }

      public struct ExpandCollapsePatternInformation
      {
         private readonly ExpandCollapseState _expandCollapseState;

         internal ExpandCollapsePatternInformation(ExpandCollapseState expandCollapseState)
         {
            _expandCollapseState = expandCollapseState;
         }

         public ExpandCollapseState ExpandCollapseState
         {
            get { return _expandCollapseState; }
         }
      }
   }

   /// <summary>
   /// An item that can be selected in its container.
   /// </summary>
   public class SelectionItemPattern
   {
      public static readonly AutomationPattern Pattern = new AutomationPattern(element => new SelectionItemPattern(element));
      private readonly AutomationElement _element;

      private SelectionItemPattern(AutomationElement element)
      {
         _element = element;
      }

      public void Select()
      {
         _element.Select();
      }
   }

   /// <summary>
   /// A container of selectable items.
   /// </summary>
   public class SelectionPattern
   {
      public static readonly AutomationPattern Pattern = new AutomationPattern(element => new SelectionPattern(element));
      private readonly AutomationElement _element;

      private SelectionPattern(AutomationElement element)
      {
         _element = element;
      }

      public SelectionPatternInformation Current
      {
         get { return new SelectionPatternInformation(_element); }
      }

      public struct SelectionPatternInformation
      {
         private readonly AutomationElement _element;

         internal SelectionPatternInformation(AutomationElement element)
         {
            _element = element;
         }

         public AutomationElement[] GetSelection()
         {
            return _element.GetSelection();
         }
      }
   }
}
