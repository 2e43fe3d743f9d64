using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ValvoNix;
using Xunit;
using static Program.Tests.TestSupport;

namespace Program.Tests
{
    public class ViewTests
    {
        [Fact]
        public void ScrollViewScrollsItsContent()
        {
            Panel mold = new Panel { Location = new Point(5, 5), Size = new Size(100, 80) };
            using (Form form = ShownForm(mold))
            {
                BridaTixScrollView view = new BridaTixScrollView(mold);
                Assert.Same(form, view.Parent);
                Assert.Null(mold.Parent);
                Assert.Equal(mold.Bounds, view.Bounds);

                view.contentView = new Panel { Size = new Size(80, 40) };
                Assert.Equal(0, view.VerticalMaximum);
                Panel content = new Panel { Size = new Size(80, 300) };
                view.contentView = content;
                Assert.Equal(222, view.VerticalMaximum);
                Draw(view);

                view.VerticalPosition = 50;
                Assert.Equal(-49, content.Top);
                Call(view, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                Assert.Equal(170, view.VerticalPosition);
                Assert.Equal(-169, content.Top);
                Call(view, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                Assert.Equal(222, view.VerticalPosition);
                Call(view, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 360));
                Assert.Equal(1, content.Top);

                content.Height = 500;
                Assert.Equal(422, view.VerticalMaximum);

                int resized = 0, moved = 0;
                view.SizeChanged += delegate { resized++; };
                view.LocationChanged += delegate { moved++; };
                view.Size = new Size(120, 90);
                view.Location = new Point(8, 8);
                Assert.Equal(1, resized);
                Assert.Equal(1, moved);

                view.contentView = null;
                Assert.Null(content.Parent);
            }
        }

        // a collapsible view as the designer makes one: a header holding a label and a disclosure triangle
        public static BridaTixCollapsibleView CollapsibleView(string name, int height)
        {
            BridaTixCollapsibleHeaderView header = new BridaTixCollapsibleHeaderView { Height = 20 };
            header.Controls.Add(new BridaTixLabel { Text = name });
            header.Controls.Add(new BridaTixDisclosureTriangleControl());
            BridaTixCollapsibleView view = new BridaTixCollapsibleView { Name = name, Size = new Size(300, height) };
            view.Controls.Add(header);
            return view;
        }

        static BridaTixDisclosureTriangleControl Triangle(BridaTixCollapsibleView view)
        {
            return (BridaTixDisclosureTriangleControl)view.Header.Controls[1];
        }

        [Theory]
        [InlineData(AnimationSpeed.NoAnimation)]
        [InlineData(AnimationSpeed.Medium)]
        public void CollapsibleViewCollapsesToItsHeaderAndComesBack(AnimationSpeed speed)
        {
            BridaTixCollapsibleView view = CollapsibleView("Filters", 200);
            view.ExpandAnimationSpeed = speed;
            string statuses = "";
            view.StatusChanged += (sender, e) => statuses += e.ViewExpanded ? "+" : "-";
            using (Form form = ShownForm(view))
            {
                Assert.Equal("Filters", view.Title);
                Assert.Equal(298, view.Header.Width);
                Draw(view);
                Draw(Triangle(view));

                Call(view.Header, "OnClick", EventArgs.Empty);
                Assert.Equal(22, view.Height);
                Assert.False(view.Expanded);
                Assert.Equal(BridaTixDisclosureTriangleControl.States.Collapsed, Triangle(view).State);
                Draw(Triangle(view));

                Call(Triangle(view), "OnClick", EventArgs.Empty);
                Assert.Equal(200, view.Height);
                Assert.True(view.Expanded);
                Assert.Equal(BridaTixDisclosureTriangleControl.States.Expanded, Triangle(view).State);

                view.toggleState();
                view.toggleState();
                Assert.Equal(200, view.Height);
                Assert.Equal("-+-+", statuses);
            }
        }

        [Fact]
        public void CollapsibleViewCollapsesWhenDisabledAndOnlyWhenCollapsible()
        {
            BridaTixCollapsibleView view = CollapsibleView("Output", 120);
            view.ExpandAnimationSpeed = AnimationSpeed.NoAnimation;
            using (Form form = ShownForm(view))
            {
                view.Title = "Sound";
                Assert.Equal("Sound", view.Header.Text);
                Assert.Equal("Sound", view.Text);

                view.Enabled = false;
                Assert.Equal(22, view.Height);
                Assert.False(view.Header.Enabled);
                Assert.False(Triangle(view).Enabled);

                view.Enabled = true;
                Assert.Equal(22, view.Height);
                view.Expanded = true;
                Assert.Equal(120, view.Height);

                view.IsCollapsible = false;
                view.toggleState();
                Assert.Equal(120, view.Height);
            }

            int resized = 0;
            BridaTixCollapsibleView bare = new BridaTixCollapsibleView { Size = new Size(100, 60), ExpandAnimationSpeed = AnimationSpeed.NoAnimation };
            bare.SizeChanged += delegate { resized++; };
            bare.Enabled = false;
            Assert.Equal(1, bare.Height);
            Assert.False(((Control)bare).Enabled);
            Assert.Equal(1, resized);
            BridaTixCollapsibleHeaderView header = new BridaTixCollapsibleHeaderView();
            header.Enabled = false;
            Assert.False(((Control)header).Enabled);
        }

        [Theory]
        [InlineData(AnimationSpeed.NoAnimation)]
        [InlineData(AnimationSpeed.High)]
        public void PanesViewStacksItsPanesAndMovesThemAsOneToggles(AnimationSpeed speed)
        {
            BridaTixCollapsiblePanesView panes = new BridaTixCollapsiblePanesView { Width = 300 };
            BridaTixCollapsibleView first = CollapsibleView("first", 100);
            BridaTixCollapsibleView second = CollapsibleView("second", 80);
            first.ExpandAnimationSpeed = speed;
            using (Form designed = new Form())
            using (Form form = ShownForm(panes))
            {
                panes.appendPanel(first);
                panes.appendPanel(second);
                designed.Controls.Add(CollapsibleView("third", 60));
                Panel third = panes.appendCollapsibleViewFromForm(designed);
                Assert.Empty(designed.Controls);
                Assert.Equal(3, panes.numberOfPanes);
                Assert.Equal(new[] { 0, 101, 182 }, new[] { first.Top, second.Top, third.Top });
                Assert.Equal(242, panes.Height);

                panes.togglePaneAtIndex(0);
                Assert.Equal(22, first.Height);
                Assert.Equal(new[] { 0, 23, 104 }, new[] { first.Top, second.Top, third.Top });
                Assert.Equal(164, panes.Height);

                panes.expandAndScrollIntoViewPaneAtIndex(0);
                panes.expandAndScrollIntoViewPaneAtIndex(0);
                panes.expandAndScrollIntoViewPaneAtIndex(7);
                Assert.Equal(100, first.Height);
                Assert.Equal(new[] { 0, 101, 182 }, new[] { first.Top, second.Top, third.Top });
                Assert.Equal(242, panes.Height);

                Call(second.Header, "OnClick", EventArgs.Empty);
                Assert.Equal(new[] { 0, 101, 124 }, new[] { first.Top, second.Top, third.Top });
                Assert.Equal(184, panes.Height);
            }
        }

        [Fact]
        public void PanesViewFindsItsPanesByIndexAndName()
        {
            BridaTixCollapsiblePanesView panes = new BridaTixCollapsiblePanesView();
            BridaTixCollapsibleView first = CollapsibleView("first", 50);
            BridaTixCollapsibleView second = CollapsibleView("second", 50);
            panes.appendPanel(first);
            panes.appendPanel(second);
            Assert.Same(second, panes.collapsibleViewAtIndex(1));
            Assert.Null(panes.collapsibleViewAtIndex(2));
            Assert.Null(panes.collapsibleViewAtIndex(-1));
            Assert.Same(second, panes.collapsibleViewWithName("second"));
            Assert.Null(panes.collapsibleViewWithName("third"));

            using (Form twoViews = new Form())
            {
                twoViews.Controls.Add(CollapsibleView("a", 40));
                twoViews.Controls.Add(CollapsibleView("b", 40));
                Assert.Null(panes.appendCollapsibleViewFromForm(twoViews, false));
                Assert.Equal(2, panes.numberOfPanes);
            }

            Panel plain = new Panel { Height = 30 };
            panes.appendPanel(plain);
            Assert.Equal(102, plain.Top);
            Assert.Null(panes.collapsibleViewWithName("third"));
            panes.togglePaneAtIndex(2);
            panes.expandAndScrollIntoViewPaneAtIndex(2);
            Assert.Equal(30, plain.Height);
        }

        [Fact]
        public void AutoSizeListViewKeepsItsListHeightToItsRows()
        {
            BridaTixAutoSizeListView list = new BridaTixAutoSizeListView();
            int changes = 0;
            list.ListHeightChanged += delegate { changes++; };
            list.Insert(0, "one");
            list.Insert(0, "zero");
            list.Insert(2, "two");
            Assert.Equal(3, list.Count);
            Assert.Equal("zero", list.Items[0]);
            Assert.Equal(3 * list.ItemHeight, list.ListHeight);
            list.RemoveAt(1);
            Assert.Equal(2 * list.ItemHeight, list.ListHeight);
            list.Clear();
            Assert.Equal(0, list.Count);
            Assert.Equal(0, list.ListHeight);
            Assert.Equal(5, changes);
        }

        [Fact]
        public void AutoSizeHierListViewKeepsItsListHeightToItsVisibleRows()
        {
            BridaTixAutoSizeHierListView tree = new BridaTixAutoSizeHierListView { Size = new Size(200, 300) };
            int changes = 0;
            tree.ListHeightChanged += delegate { changes++; };
            using (Form form = ShownForm(tree))
            {
                int row = tree.ItemHeight;
                TreeNode fruit = new TreeNode("fruit");
                tree.AddNodeToNode(fruit, null);
                tree.InsertAtIndexNodeToNode(0, new TreeNode("bread"), null);
                tree.AddNodeToNode(new TreeNode("apple"), fruit);
                tree.InsertAtIndexNodeToNode(0, new TreeNode("pear"), fruit);
                Assert.Equal(2 * row, tree.ListHeight);
                Assert.Equal(2, tree.NumberOfNodesInNode(fruit));
                Assert.Same(fruit, tree.NodeAtIndexOfNode(1, null));
                Assert.Equal(1, tree.IndexOfNodeInNode(fruit.Nodes[1], fruit));

                fruit.Expand();
                Assert.Equal(4 * row, tree.ListHeight);
                TreeNode plum = new TreeNode("plum");
                tree.AddNodeToNode(plum, fruit);
                Assert.Equal(5 * row, tree.ListHeight);
                tree.RemoveNodeFromNode(plum, fruit);
                tree.RemoveAtIndexFromNode(0, fruit);
                Assert.Equal(3 * row, tree.ListHeight);
                fruit.Collapse();
                Assert.Equal(2 * row, tree.ListHeight);

                fruit.Expand();
                tree.RemoveAtIndexFromNode(1, null);
                Assert.Equal(row, tree.ListHeight);
                tree.RemoveNodeFromNode(tree.Nodes[0], null);
                tree.RemoveAtIndexFromNode(5, null);
                Assert.Equal(0, tree.ListHeight);
                Assert.Equal(10, changes);
            }
        }

        [Fact]
        public void AutoSizeHierListViewHoldsItsEventWhileUpdatingAndSelectsOnRightClick()
        {
            BridaTixAutoSizeHierListView tree = new BridaTixAutoSizeHierListView { Size = new Size(200, 300) };
            int changes = 0;
            tree.ListHeightChanged += delegate { changes++; };
            using (Form form = ShownForm(tree))
            {
                tree.BeginUpdate();
                tree.AddNodeToNode(new TreeNode("one"), null);
                tree.AddNodeToNode(new TreeNode("two"), null);
                Assert.Equal(0, changes);
                tree.EndUpdate();
                Assert.Equal(1, changes);
                Assert.Equal(2 * tree.ItemHeight, tree.ListHeight);

                tree.Clear();
                Assert.Equal(0, tree.ListHeight);
                TreeNode one = new TreeNode("one"), two = new TreeNode("two");
                tree.AddNodeToNode(one, null);
                tree.AddNodeToNode(two, null);
                Application.DoEvents();
                tree.SelectedNode = one;
                Rectangle bounds = two.Bounds;
                Call(tree, "OnMouseDown", Mouse(MouseButtons.Right, bounds.X + 2, bounds.Y + 2));
                Assert.Same(two, tree.SelectedNode);
            }
        }

        // a property grid's part: hands the editor's drop-down list to the test, which chooses an entry
        class EditorHost : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            public object Instance { get; set; }
            public int Choice;
            public int Shown = -1;
            public bool Closed;

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }

            public void DropDownControl(Control control)
            {
                ListBox list = (ListBox)control;
                Shown = list.SelectedIndex;
                list.SelectedIndex = Choice;
                Call(list, "OnMouseUp", Mouse(MouseButtons.Left, 1, 1));
            }

            public void CloseDropDown() { Closed = true; }
            public DialogResult ShowDialog(Form dialog) { throw new NotSupportedException(); }
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
        }

        [Fact]
        public void AnimationSpeedEditorChoosesTheSpeedFromItsDropDownList()
        {
            BridaTixCollapsibleView view = new BridaTixCollapsibleView();
            UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties(view)["ExpandAnimationSpeed"].GetEditor(typeof(UITypeEditor));
            EditorHost host = new EditorHost { Instance = view };
            Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(host));

            int[] delays = { 0, 5, 10, 15 };
            for (int choice = 0; choice < 4; choice++)
            {
                host.Choice = choice;
                object before = view.ExpandAnimationSpeed;
                view.ExpandAnimationSpeed = (AnimationSpeed)editor.EditValue(host, host, before);
                Assert.Equal((int)before, host.Shown);
                Assert.Equal(delays[choice], view.AnimationStepDelay);
            }
            Assert.Equal(AnimationSpeed.Low, view.ExpandAnimationSpeed);
            Assert.True(host.Closed);
        }

        [Fact]
        public void AnimationSpeedEditorLeavesTheValueWithoutAnEditorService()
        {
            UITypeEditor editor = new AnimationSpeedEditor();
            EditorHost host = new EditorHost { Instance = new BridaTixCollapsibleView() };
            IServiceProvider none = new System.ComponentModel.Design.ServiceContainer();
            Assert.Equal(AnimationSpeed.High, editor.EditValue(host, none, AnimationSpeed.High));
            Assert.Equal(AnimationSpeed.High, editor.EditValue(null, host, AnimationSpeed.High));
            Assert.Equal(UITypeEditorEditStyle.None, editor.GetEditStyle(null));
        }
    }
}
