// Stand-in for UI Automation's identifiers and search conditions (System.Windows.Automation):
// properties, patterns, control types, PropertyCondition and AndCondition.
using System;

namespace System.Windows.Automation
{
   /// <summary>
   /// Identifies a property of an element.
   /// </summary>
   public sealed class AutomationProperty
   {
      internal AutomationProperty()
      {
      }
   }

   /// <summary>
   /// Identifies a control pattern; makes the pattern object for an element that supports it.
   /// </summary>
   public sealed class AutomationPattern
   {
      private readonly Func<AutomationElement, object> _create;

      internal AutomationPattern(Func<AutomationElement, object> create)
      {
         _create = create;
      }

      internal object CreateFor(AutomationElement element)
      {
         return _create(element);
      }
   }

   /// <summary>
   /// The kinds of element.
   /// </summary>
   public sealed class ControlType
   {
      public static readonly ControlType Window = new ControlType();
      public static readonly ControlType Button = new ControlType();
      public static readonly ControlType Edit = new ControlType();
      public static readonly ControlType CheckBox = new ControlType();
      public static readonly ControlType ComboBox = new ControlType();
      public static readonly ControlType List = new ControlType();
      public static readonly ControlType ListItem = new ControlType();
      public static readonly ControlType TabItem = new ControlType();
      public static readonly ControlType TreeItem = new ControlType();
      public static readonly ControlType Hyperlink = new ControlType();
      public static readonly ControlType MenuItem = new ControlType();

      private ControlType()
      {
      }
   }

   /// <summary>
   /// A test that an element passes or fails.
   /// </summary>
   public abstract class Condition
   {
      internal abstract bool Matches(AutomationElement element);
   }

   /// <summary>
   /// Passes the elements whose property equals the value.
   /// </summary>
   public class PropertyCondition : Condition
   {
      private readonly AutomationProperty _property;
      private readonly object _value;

      public PropertyCondition(AutomationProperty property, object value)
      {
         _property = property;
         _value = value;
      }

      internal override bool Matches(AutomationElement element)
      {
         return Equals(element.GetPropertyValue(_property), _value);
      }
   }

   /// <summary>
   /// Passes the elements that pass every one of its conditions.
   /// </summary>
   public class AndCondition : Condition
   {
      private readonly Condition[] _conditions;

      public AndCondition(params Condition[] conditions)
      {
         _conditions = conditions;
      }

      internal override bool Matches(AutomationElement element)
      {
         foreach (Condition condition in _conditions)
         {
            if (!condition.Matches(element))
            {
               return false;
            }
         }
         return true;
      }
   }
}
