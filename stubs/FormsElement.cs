// Part of the UI Automation stand-in: the Windows Forms controls of a Form of the calling process,
// mapped as Windows maps them. Every read and action runs on the control's own UI thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace System.Windows.Automation
{
   /// <summary>
   /// A control of a Form, or a part of one: a tree node, a menu item, or an item of a combo or list box.
   /// </summary>
   internal sealed class FormsElement : AutomationElement
   {
      private static readonly AutomationPattern[] NoPatterns = new AutomationPattern[0];
      // The control whose UI thread runs every read and action on the target.
      private readonly Control _owner;
      // A Control, a TreeNode, a ToolStripMenuItem, or the index of an item of the owner's list.
      private readonly object _target;

      private FormsElement(Control owner, object target)
      {
         _owner = owner;
         _target = target;
      }

      /// <summary>
      /// The elements directly below a Form.
      /// </summary>
      internal static List<AutomationElement> ChildrenOf(Form form)
      {
         return OnUiThread(form, () => MapControls(form));
      }

      internal override object GetPropertyValue(AutomationProperty property)
      {
         if (property == ProcessIdProperty)
         {
            return Process.GetCurrentProcess().Id;
         }
         if (property == IsSelectionItemPatternAvailableProperty)
         {
            return Supports(SelectionItemPattern.Pattern);
         }
         return OnUiThread<object>(_owner, () =>
         {
            if (property == NameProperty)
            {
               return Name();
            }
            if (property == AutomationIdProperty)
            {
               return AutomationId();
            }
            return (property == ControlTypeProperty) ? ControlTypeOf(_target) : null;
         });
      }

      internal override List<AutomationElement> GetChildren()
      {
         return OnUiThread(_owner, () =>
         {
            TreeNode node = _target as TreeNode;
            if (node != null)
            {
               return MapNodes(_owner, node.Nodes);
            }
            ToolStripMenuItem menuItem = _target as ToolStripMenuItem;
            if (menuItem != null)
            {
               return MapMenuItems(_owner, menuItem.DropDownItems);
            }
            List<AutomationElement> children = new List<AutomationElement>();
            if (_target is ListControl)
            {
               for (int index = 0; index < ItemsOf(_owner).Count; index++)
               {
                  children.Add(new FormsElement(_owner, index));
               }
            }
            else if (_target is TabPage)
            {
               children.AddRange(MapControls((TabPage)_target));
            }
            return children;
         });
      }

      internal override bool Supports(AutomationPattern pattern)
      {
         return Array.IndexOf(OnUiThread(_owner, () => PatternsOf(_target)), pattern) >= 0;
      }

      internal override void Focus()
      {
         OnUiThread(_owner, () =>
         {
            Control control = (_target as Control) ?? _owner;
            control.FindForm().Activate();
            return control.Focus();
         });
      }

      internal override void Invoke()
      {
         // As in UI Automation, the click is posted: what it does (a modal box) does not block the caller.
         // It is posted to the window, since Mono loses what is posted to a hidden control.
         _owner.TopLevelControl.BeginInvoke((Action)(() =>
         {
            if (_target is Button)
            {
               ((Button)_target).PerformClick();
            }
            else if (_target is TabPage)
            {
               Select();
            }
            else if (_target is LinkLabel)
            {
               // Mono's LinkLabel.PerformClick does nothing; OnLinkClicked raises LinkClicked.
               LinkLabel linkLabel = (LinkLabel)_target;
               typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                  .Invoke(linkLabel, new object[] { new LinkLabelLinkClickedEventArgs(linkLabel.Links[0]) });
            }
            else
            {
               ((ToolStripMenuItem)_target).PerformClick();
            }
         }));
      }

      internal override void SetValue(string value)
      {
         OnUiThread(_owner, () => ((TextBox)_target).Text = value);
      }

      internal override string GetText()
      {
         return OnUiThread(_owner, () => ((TextBox)_target).Text);
      }

      internal override ToggleState GetToggleState()
      {
         return OnUiThread(_owner, () =>
         {
            CheckState state = ((CheckBox)_target).CheckState;
            return (state == CheckState.Checked) ? ToggleState.On
               : (state == CheckState.Unchecked) ? ToggleState.Off : ToggleState.Indeterminate;
         });
      }

      internal override void Toggle()
      {
         // The order of a click: unchecked, checked, then indeterminate where the box has three states.
         OnUiThread(_owner, () =>
         {
            CheckBox box = (CheckBox)_target;
            return box.CheckState = (box.CheckState == CheckState.Unchecked) ? CheckState.Checked
               : ((box.CheckState == CheckState.Checked) && box.ThreeState) ? CheckState.Indeterminate : CheckState.Unchecked;
         });
      }

      internal override ExpandCollapseState GetExpandCollapseState()
      {
         return OnUiThread(_owner, () =>
         {
            TreeNode node = _target as TreeNode;
            if (node != null)
            {
               return (node.Nodes.Count == 0) ? ExpandCollapseState.LeafNode
                  : node.IsExpanded ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
            }
            if (_target is ComboBox)
            {
               return ((ComboBox)_target).DroppedDown ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
            }
            return ((ToolStripMenuItem)_target).DropDown.Visible ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
         });
      }

      internal override void Expand()
      {
         SetExpanded(true);
      }

      internal override void Collapse()
      {
         SetExpanded(false);
      }

      internal override void Select()
      {
         OnUiThread(_owner, () =>
         {
            if (_target is int)
            {
               ((ListControl)_owner).SelectedIndex = (int)_target;
            }
            else if (_target is TabPage)
            {
               ((TabControl)_owner.Parent).SelectedTab = (TabPage)_target;
            }
            else
            {
               ((TreeNode)_target).TreeView.SelectedNode = (TreeNode)_target;
            }
            return true;
         });
      }

      internal override AutomationElement[] GetSelection()
      {
         int selectedIndex = OnUiThread(_owner, () => ((ComboBox)_target).SelectedIndex);
         return (selectedIndex < 0) ? new AutomationElement[0] : new AutomationElement[] { new FormsElement(_owner, selectedIndex) };
      }

      private void SetExpanded(bool expanded)
      {
         OnUiThread(_owner, () =>
         {
            TreeNode node = _target as TreeNode;
            if (node != null)
            {
               if (expanded)
               {
                  node.Expand();
               }
               else
               {
                  node.Collapse();
               }
            }
            else if (_target is ComboBox)
            {
               ((ComboBox)_target).DroppedDown = expanded;
            }
            else if (expanded)
            {
               ((ToolStripMenuItem)_target).ShowDropDown();
            }
            else
            {
               ((ToolStripMenuItem)_target).HideDropDown();
            }
            return true;
         });
      }

      // The elements for a container's controls: a mapped control stands for itself, a tree view for
      // its nodes, a menu strip for its items, and any other control for the elements below it.
      private static List<AutomationElement> MapControls(Control parent)
      {
         List<AutomationElement> elements = new List<AutomationElement>();
         foreach (Control control in parent.Controls)
         {
            // Unlike UI Automation, which puts a Tree element between a container and its items,
            // the tree view itself is no element here: its top nodes stand directly under the
            // container.
            if (control is TreeView)
            {
               elements.AddRange(MapNodes(control, ((TreeView)control).Nodes));
            }
            else if (control is MenuStrip)
            {
               elements.AddRange(MapMenuItems(control, ((MenuStrip)control).Items));
            }
            else if (ControlTypeOf(control) != null)
            {
               elements.Add(new FormsElement(control, control));
            }
            else
            {
               elements.AddRange(MapControls(control));
            }
         }
         return elements;
      }

      private static List<AutomationElement> MapNodes(Control treeView, TreeNodeCollection nodes)
      {
         List<AutomationElement> elements = new List<AutomationElement>();
         foreach (TreeNode node in nodes)
         {
            elements.Add(new FormsElement(treeView, node));
         }
         return elements;
      }

      private static List<AutomationElement> MapMenuItems(Control menuStrip, ToolStripItemCollection items)
      {
         List<AutomationElement> elements = new List<AutomationElement>();
         foreach (ToolStripItem item in items)
         {
            if (item is ToolStripMenuItem)
            {
               elements.Add(new FormsElement(menuStrip, item));
            }
         }
         return elements;
      }

      private static ControlType ControlTypeOf(object target)
      {
         if (target is Button)
         {
            return ControlType.Button;
         }
         if (target is TextBox)
         {
            return ControlType.Edit;
         }
         if (target is CheckBox)
         {
            return ControlType.CheckBox;
         }
         if (target is TreeNode)
         {
            return ControlType.TreeItem;
         }
         if (target is ComboBox)
         {
            return ControlType.ComboBox;
         }
         if (target is ListBox)
         {
            return ControlType.List;
         }
         if (target is int)
         {
            return ControlType.ListItem;
         }
         if (target is TabPage)
         {
            return ControlType.TabItem;
         }
         if (target is LinkLabel)
         {
            return ControlType.Hyperlink;
         }
         return (target is ToolStripMenuItem) ? ControlType.MenuItem : null;
      }

      private static AutomationPattern[] PatternsOf(object target)
      {
         if (target is Button)
         {
            return new[] { InvokePattern.Pattern };
         }
         if (target is TextBox)
         {
            return new[] { ValuePattern.Pattern, TextPattern.Pattern };
         }
         if (target is CheckBox)
         {
            return new[] { TogglePattern.Pattern };
         }
         if (target is TreeNode)
         {
            return new[] { ExpandCollapsePattern.Pattern, SelectionItemPattern.Pattern };
         }
         if (target is ComboBox)
         {
            return new[] { ExpandCollapsePattern.Pattern, SelectionPattern.Pattern };
         }
         if (target is int)
         {
            return new[] { SelectionItemPattern.Pattern };
         }
         if (target is TabPage)
         {
            return new[] { SelectionItemPattern.Pattern, InvokePattern.Pattern };
         }
         if (target is LinkLabel)
         {
            return new[] { InvokePattern.Pattern };
         }
         ToolStripMenuItem menuItem = target as ToolStripMenuItem;
         if (menuItem != null)
         {
            return new[] { menuItem.HasDropDownItems ? ExpandCollapsePattern.Pattern : InvokePattern.Pattern };
         }
         // A list box falls through to here, so it offers no Selection pattern, unlike UI
         // Automation; only its items, through SelectionItem, can be selected.
         return NoPatterns;
      }

      // The AccessibleName, else the visible text; the text of a text, combo or list box is its value,
      // and a menu item's '&' is dropped.
      private string Name()
      {
         Control control = _target as Control;
         if (control != null)
         {
            if (!string.IsNullOrEmpty(control.AccessibleName))
            {
               return control.AccessibleName;
            }
            return ((control is TextBox) || (control is ListControl)) ? "" : control.Text;
         }
         if (_target is int)
         {
            return ((ListControl)_owner).GetItemText(ItemsOf(_owner)[(int)_target]);
         }
         TreeNode node = _target as TreeNode;
         return (node != null) ? node.Text : ((ToolStripItem)_target).Text.Replace("&", "");
      }

      private string AutomationId()
      {
         Control control = _target as Control;
         if (control != null)
         {
            return control.Name;
         }
         if (_target is int)
         {
            return _target.ToString();
         }
         TreeNode node = _target as TreeNode;
         return (node != null) ? node.Name : ((ToolStripItem)_target).Name;
      }

      private static IList ItemsOf(Control listControl)
      {
         return (listControl is ComboBox) ? (IList)((ComboBox)listControl).Items : ((ListBox)listControl).Items;
      }

      // Runs the read or action on the control's UI thread, as a UI Automation provider does.
      private static T OnUiThread<T>(Control control, Func<T> read)
      {
         return control.InvokeRequired ? (T)control.Invoke(read) : read();
      }
   }
}
