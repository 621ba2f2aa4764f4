/*
 * Builds the window the demo drives, filling its combo and list items, tree nodes and menu before
 * placing the controls. Each control's Name is reported as its automation id, and its
 * AccessibleName, where set, as its name. The Copy button, the Help link and both leaf menu items
 * report what they did by writing StatusLabel, which Program reads back on the form's thread
 * through Invoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SampleApplication
{
   /// <summary>
   /// The application under test: one window with a control of each kind that the library drives.
   /// </summary>
   public class SampleForm : Form
   {
      /// <summary>
      /// Program finds the window by this title, so the form's text and the demo must agree.
      /// </summary>
      public const string Caption = "UIAutomationWrapper Sample";

      /// <summary>
      /// Without the AccessibleName this box would have an empty name, since a text box's text
      /// counts as its value; the demo reads it back by the name Name.
      /// </summary>
      public readonly TextBox NameTextBox = new TextBox { Name = "nameTextBox", AccessibleName = "Name" };
      public readonly Button CopyButton = new Button { Name = "copyButton", Text = "Copy" };
      public readonly Button MessageButton = new Button { Name = "messageButton", Text = "Message" };
      public readonly CheckBox AgreeCheckBox = new CheckBox { Name = "agreeCheckBox", Text = "Agree" };
      public readonly ComboBox ColorComboBox = new ComboBox { Name = "colorComboBox", AccessibleName = "Color", DropDownStyle = ComboBoxStyle.DropDownList };
      public readonly ListBox FruitListBox = new ListBox { Name = "fruitListBox", AccessibleName = "Fruit" };
      public readonly TabControl Tabs = new TabControl { Name = "tabs" };
      public readonly TabPage TreeTabPage = new TabPage { Name = "treeTabPage", Text = "Tree" };
      public readonly TabPage LinkTabPage = new TabPage { Name = "linkTabPage", Text = "Link" };
      public readonly TreeView Tree = new TreeView { Name = "tree", Dock = DockStyle.Fill };
      public readonly LinkLabel HelpLinkLabel = new LinkLabel { Name = "helpLinkLabel", Text = "Help" };
      public readonly MenuStrip MenuBar = new MenuStrip { Name = "menu" };
      public readonly Label StatusLabel = new Label { Name = "statusLabel", AutoSize = true };

      public SampleForm()
      {
         Text = Caption;
         // The status label at y 330 fits inside the 360-pixel height, and the tab control, at x
         // 150 and 250 wide, ends at x 400 of 420.
         ClientSize = new Size(420, 360);

         ColorComboBox.Items.AddRange(new object[] { "Red", "Green", "Blue" });
         FruitListBox.Items.AddRange(new object[] { "Apple", "Banana", "Cherry" });
         // The first argument becomes each node's Name and the second its label: Animals holds
         // Birds, which holds Owl, then Fish.
         TreeNode rootNode = Tree.Nodes.Add("rootNode", "Animals");
         TreeNode birdsNode = rootNode.Nodes.Add("birdsNode", "Birds");
         birdsNode.Nodes.Add("owlNode", "Owl");
         rootNode.Nodes.Add("fishNode", "Fish");

         // The '&' marks the access key, and WriteStatus removes it, so clicking New writes "New".
         ToolStripMenuItem fileMenuItem = new ToolStripMenuItem("&File") { Name = "fileMenuItem" };
         ToolStripMenuItem recentMenuItem = new ToolStripMenuItem("&Recent") { Name = "recentMenuItem" };
         fileMenuItem.DropDownItems.Add(new ToolStripMenuItem("&New", null, WriteStatus) { Name = "newMenuItem" });
         fileMenuItem.DropDownItems.Add(recentMenuItem);
         recentMenuItem.DropDownItems.Add(new ToolStripMenuItem("&Report", null, WriteStatus) { Name = "reportMenuItem" });
         MenuBar.Items.Add(fileMenuItem);

         // The demo sets the text box and then clicks Copy, so the label shows the text it set.
         CopyButton.Click += (sender, e) => StatusLabel.Text = NameTextBox.Text;
         MessageButton.Click += (sender, e) => MessageBox.Show("Hello from the sample", "Message");
         HelpLinkLabel.LinkClicked += (sender, e) => StatusLabel.Text = "Help";

         Place(NameTextBox, 10, 35);
         Place(CopyButton, 150, 33);
         Place(MessageButton, 240, 33);
         Place(AgreeCheckBox, 10, 65);
         Place(ColorComboBox, 150, 65);
         Place(FruitListBox, 10, 95);
         Place(Tabs, 150, 95);
         Place(StatusLabel, 10, 330);
         Tabs.Size = new Size(250, 200);
         TreeTabPage.Controls.Add(Tree);
         LinkTabPage.Controls.Add(HelpLinkLabel);
         Tabs.TabPages.AddRange(new[] { TreeTabPage, LinkTabPage });
         Controls.Add(MenuBar);
         MainMenuStrip = MenuBar;
      }

      private void Place(Control control, int x, int y)
      {
         control.Location = new Point(x, y);
         Controls.Add(control);
      }

      /// <summary>
      /// Only New and Report have this handler; sender is the clicked item.
      /// </summary>
      private void WriteStatus(object sender, EventArgs e)
      {
         StatusLabel.Text = ((ToolStripItem)sender).Text.Replace("&", "");
      }
   }
}
