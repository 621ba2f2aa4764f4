/*
 * Drives the sample Form through UIAutomationWrapper and checks each effect on the Form itself,
 * read on its UI thread through SampleWindow.Read, and often also through the wrapper's own
 * getters. xUnit builds a new instance for every test, so each test gets a freshly shown Form that
 * Dispose closes afterwards. Calls whose effect lands later on the UI thread are followed by
 * SampleWindow.WaitUntil, which polls for up to five seconds instead of asserting at once.
 */
using System;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Forms;
using SampleApplication;
using Xunit;

namespace BREWTools.UITest.Common.Tests
{
   /// <summary>
   /// The sample Form shown in this process: text boxes, buttons, check boxes,
   /// trees, finding elements, menus, selection, keys, combo and list boxes, tabs and links.
   /// </summary>
   public class ControlTests : IDisposable
   {
      /// <summary>
      /// Field initializers run in textual order, so the Form is already shown before the wrapper
      /// is given its caption, since SampleWindow's constructor blocks until the Shown event fires.
      /// </summary>
      private readonly SampleWindow _window = new SampleWindow();
      private readonly UIAutomationWrapper _wrapper = new UIAutomationWrapper(SampleForm.Caption);

      /// <summary>
      /// Ending the Form's UI thread here keeps this test's window from sitting beside the next
      /// test's window, which has the same caption.
      /// </summary>
      public void Dispose()
      {
         _window.Dispose();
      }

      [Fact]
      public void TextBoxValueIsSetAndReadBack()
      {
         // The same text box is addressed two ways: by its Name "Name" with the last flag false,
         // and by its AutomationId "nameTextBox" with the flag true; the check reads Text straight
         // from the Form, so it does not depend on the wrapper's getter.
         _wrapper.SetTextBoxValue("Name", "first", false);
         Assert.Equal("first", _window.Read(() => _window.Form.NameTextBox.Text));

         _wrapper.SetTextBoxValue("nameTextBox", "second", true);
         // Both lookup modes must return the value that the second call wrote.
         Assert.Equal("second", _wrapper.GetTextBoxValue("Name", false));
         Assert.Equal("second", _wrapper.GetTextBoxValue("nameTextBox", true));
      }

      [Fact]
      public void ClickButtonClicksInTheWindowAndInADialogOnTheDesktop()
      {
         _wrapper.SetTextBoxValue("nameTextBox", "copied", true);
         // Invoke returns before the click handler runs, so the status label is polled rather than
         // asserted at once.
         _wrapper.ClickButton("copyButton", true, false);
         SampleWindow.WaitUntil(() => _window.Read(() => _window.Form.StatusLabel.Text) == "copied", "the button wrote the status");

         _wrapper.ClickButton("Message", false, false);
         // The message box counts as any open form other than the sample one, and OpenForms is
         // read through the UI thread like the rest of the Form's state.
         Func<bool> boxOpen = () => _window.Read(() => Application.OpenForms.Cast<Form>().Any(form => form != _window.Form));
         SampleWindow.WaitUntil(boxOpen, "the message box opened");
         // The OK button belongs to the message box, not to the sample Form; this call passes true
         // as its last argument where the two earlier calls pass false.
         _wrapper.ClickButton("OK", false, true);
         SampleWindow.WaitUntil(() => !boxOpen(), "the message box closed");
      }

      [Fact]
      public void ToggleCheckBoxChecksAndUnchecksIt()
      {
         // Both calls ask for the checked state, and the second, made on a box that is already
         // checked, must leave it checked, so the test expects the wrapper to toggle only when the
         // state differs.
         _wrapper.ToggleCheckBox("Agree", true, false);
         _wrapper.ToggleCheckBox("agreeCheckBox", true, true);
         Assert.True(_window.Read(() => _window.Form.AgreeCheckBox.Checked));
         Assert.True(_wrapper.CheckBoxStatus("agreeCheckBox", true));

         // Asking for false unchecks it; the status is then read back by Name to cover the other
         // lookup mode.
         _wrapper.ToggleCheckBox("agreeCheckBox", false, true);
         Assert.False(_window.Read(() => _window.Form.AgreeCheckBox.Checked));
         Assert.False(_wrapper.CheckBoxStatus("Agree", false));
      }

      [Fact]
      public void ExpandCollapseTreeViewExpandsAndCollapsesANode()
      {
         // Expanding by the node's text "Animals" and collapsing by its key "rootNode" both act on
         // the same TreeNode.
         _wrapper.ExpandCollapseTreeView("Animals", true, false);
         Assert.True(_window.Read(() => _window.Form.Tree.Nodes["rootNode"].IsExpanded));

         _wrapper.ExpandCollapseTreeView("rootNode", false, true);
         Assert.False(_window.Read(() => _window.Form.Tree.Nodes["rootNode"].IsExpanded));
      }

      [Fact]
      public void FindUIElementFindsByNameAndAutomationIdOrReturnsNull()
      {
         Assert.NotNull(_wrapper.FindUIElement("Copy", false));
         Assert.Equal("Copy", _wrapper.FindUIElement("copyButton", true).Current.Name);
         // An unknown AutomationId gives null here, whereas the action methods tested below throw
         // for a control they cannot find.
         Assert.Null(_wrapper.FindUIElement("absentButton", true));
      }

      [Fact]
      public void ExpandMenuOpensTheCascadeAndClickMenuItemClicksAnItem()
      {
         // The File drop-down is opened first, and the assertion checks that it is still visible
         // after the second ExpandMenu call.
         _wrapper.ExpandMenu("File", false, false);
         _wrapper.ExpandMenu("recentMenuItem", true, false);
         Assert.True(_window.Read(() => ((ToolStripMenuItem)_window.Form.MenuBar.Items["fileMenuItem"]).DropDown.Visible));

         _wrapper.ClickMenuItem("Report", false, false);
         SampleWindow.WaitUntil(() => _window.Read(() => _window.Form.StatusLabel.Text) == "Report", "the menu item wrote the status");

         // Items that are not enabled fail with a NullReferenceException whose message starts with
         // the identifier exactly as passed, whichever lookup mode is used.
         Assert.Equal("New Menu control is not enabled",
            Assert.Throws<NullReferenceException>(() => _wrapper.ExpandMenu("New", false, false)).Message);
         Assert.Equal("fileMenuItem Menu item is not enabled",
            Assert.Throws<NullReferenceException>(() => _wrapper.ClickMenuItem("fileMenuItem", true, false)).Message);
      }

      [Fact]
      public void MethodsThrowNotFoundForAnAbsentOrOtherKindOfControl()
      {
         // Each message names the identifier and the kind of control looked for; "Copy" is a
         // button and "Agree" a check box, so an element of another kind counts as not found.
         Assert.Equal("Copy Textbox not found, check controlPropertyName & automationIdProperty values",
            Assert.Throws<NullReferenceException>(() => _wrapper.GetTextBoxValue("Copy", false)).Message);
         Assert.Equal("absent Check box not found, check controlPropertyName & automationIdProperty values",
            Assert.Throws<NullReferenceException>(() => _wrapper.ToggleCheckBox("absent", true, true)).Message);
         Assert.Equal("absent Tree control not found, check controlPropertyName & automationIdProperty values",
            Assert.Throws<NullReferenceException>(() => _wrapper.ExpandCollapseTreeView("absent", true, false)).Message);
         Assert.Equal("Agree Menu control not found, check controlPropertyName & automationIdProperty values",
            Assert.Throws<NullReferenceException>(() => _wrapper.ExpandMenu("Agree", false, false)).Message);
      }

      [Fact]
      public void SelectUIElementSelectsByNameByAutomationIdAndByControlType()
      {
         // SelectUIElement returns the element it selected, and the Form's state confirms the
         // selection in a list box, a tab control and a tree.
         Assert.Equal("Banana", _wrapper.SelectUIElement("Banana", false).Current.Name);
         Assert.Equal("Banana", _window.Read(() => _window.Form.FruitListBox.SelectedItem));
         _wrapper.SelectUIElement("linkTabPage", true);
         Assert.Equal("linkTabPage", _window.Read(() => _window.Form.Tabs.SelectedTab.Name));
         _wrapper.SelectUIElement("owlNode", true);
         Assert.Equal("Owl", _window.Read(() => _window.Form.Tree.SelectedNode.Text));

         // Given only a control type, the TreeItem that ends up selected is the root "Animals",
         // even though "Owl" was selected just before.
         _wrapper.SelectUIElement(ControlType.TreeItem);
         Assert.Equal("Animals", _window.Read(() => _window.Form.Tree.SelectedNode.Text));
      }

      [Fact]
      public void SendKeyTypesIntoTheControlItFocusesAndThenIntoTheFocusedOne()
      {
         // Typing arrives asynchronously, so both steps poll; "c" has no target and reaches the
         // text box only because the first call left the focus there, giving "abc".
         _wrapper.SendKey("nameTextBox", true, "ab");
         SampleWindow.WaitUntil(() => _window.Read(() => _window.Form.NameTextBox.Text) == "ab", "the keys reached the text box");

         _wrapper.SendKey("c");
         SampleWindow.WaitUntil(() => _window.Read(() => _window.Form.NameTextBox.Text) == "abc", "the key reached the focused control");
      }

      [Fact]
      public void ComboBoxItemsAreListedSelectedAndRead()
      {
         // Nothing is selected when the Form opens, so the current selection reads as an empty
         // string.
         Assert.Equal("", _wrapper.GetCurrentSelectionInComboBox("Color", false));
         Assert.Equal(new[] { "Red", "Green", "Blue" }, _wrapper.ExpandComboBox("colorComboBox", true));

         // Selecting through the wrapper must also leave the drop-down closed, which the
         // DroppedDown check confirms.
         _wrapper.SelectComboBoxElement("Color", "Green", false, false);
         Assert.Equal("Green", _window.Read(() => _window.Form.ColorComboBox.SelectedItem));
         Assert.False(_window.Read(() => _window.Form.ColorComboBox.DroppedDown));
         Assert.Equal("Green", _wrapper.GetCurrentSelectionInComboBox("colorComboBox", true));
      }

      [Fact]
      public void GetListBoxItemsListsTheItems()
      {
         // The items come back in the list's order for both lookup modes.
         Assert.Equal(new[] { "Apple", "Banana", "Cherry" }, _wrapper.GetListBoxItems("Fruit", false));
         Assert.Equal(new[] { "Apple", "Banana", "Cherry" }, _wrapper.GetListBoxItems("fruitListBox", true));
      }

      [Fact]
      public void TabItemsAreSelectedAndInvoked()
      {
         // The first switch is asserted at once, while the second is polled until the UI thread
         // has handled it.
         _wrapper.ClickTabItem("Link", false);
         Assert.Equal("linkTabPage", _window.Read(() => _window.Form.Tabs.SelectedTab.Name));

         _wrapper.ClickRibbonTabItem("treeTabPage", true);
         SampleWindow.WaitUntil(() => _window.Read(() => _window.Form.Tabs.SelectedTab.Name) == "treeTabPage", "the tab was invoked");
      }

      [Fact]
      public void ClickHyperLinkRaisesLinkClicked()
      {
         // The LinkClicked handler runs later on the UI thread, so the status label is polled.
         _wrapper.ClickHyperLink("helpLinkLabel", true);

         SampleWindow.WaitUntil(() => _window.Read(() => _window.Form.StatusLabel.Text) == "Help", "the link handler wrote the status");
      }
   }
}
