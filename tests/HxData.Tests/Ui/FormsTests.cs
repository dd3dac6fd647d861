using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CustomForms;
using Xunit;

namespace HxData.Tests.Ui
{
    /// <summary>
    /// Drives the modal custom message box from a WinForms timer, whose ticks run inside the box's
    /// modal loop.
    /// </summary>
    public class MessageBoxTests
    {
        // Clicks the button of the open box whose result is wanted, from inside its modal loop.
        private static CustomMessageBoxResult ShowAndClick(Func<CustomMessageBoxResult> show, CustomMessageBoxButton press)
        {
            var timer = new Timer { Interval = 200 };
            // Ticks before the box is open do nothing. The timer stops before the click, so the
            // box is answered once.
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.OfType<CustomMessageBoxForm>().FirstOrDefault();
                if (box == null)
                    return;
                timer.Stop();
                box.Buttons.First(b => b.ButtonType == press).PerformClick();
            };
            timer.Start();
            // The timer is disposed even when show throws.
            try { return show(); }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void ShowReturnsTheButtonPressed()
        {
            var result = ShowAndClick(() => CustomMessageBox.Show("Save changes?", "Question",
                CustomMessageBoxButtons.YesNoCancel, CustomMessageBoxButton.Yes), CustomMessageBoxButton.No);
            Assert.Equal(CustomMessageBoxResult.No, result);
        }

        [Fact]
        public void ATimedOutBoxAnswersTimeout()
        {
            // Nothing clicks this box, so only the timeout can answer it.
            var result = CustomMessageBox.Show("Closing soon", "Info", 1);
            Assert.Equal(CustomMessageBoxResult.Timeout, result);
        }

        [Fact]
        public void TheRememberBoxIsAddedToTheAnswer()
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.OfType<CustomMessageBoxForm>().FirstOrDefault();
                if (box == null)
                    return;
                timer.Stop();
                Assert.True(box.ShowSaveResponseCheckBox);
                box.SaveResponse = true;
                // The box's only button is OK; the checked remember box adds the SaveResponse flag
                // to it.
                box.Buttons.Single().PerformClick();
            };
            timer.Start();
            var result = CustomMessageBox.Show(null, "Done", "Info", "Do not show again");
            timer.Dispose();
            Assert.Equal(CustomMessageBoxResult.OK | CustomMessageBoxResult.SaveResponse, result);
        }
    }

    public class ErrorFormTests
    {
        [Fact]
        public void TheViewerShowsTheException()
        {
            Exception caught;
            try { throw new InvalidOperationException("broken pump"); }
            catch (Exception e) { caught = e; }

            using (var form = new ErrorForm(caught))
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal(typeof(InvalidOperationException).FullName, form.typeNameBox.Text);
                Assert.Equal("broken pump", form.messageBox.Text);
                Assert.Contains(nameof(TheViewerShowsTheException), form.targetBox.Text);
                form.Close();
            }
        }

        /// <summary>
        /// Returns null when the action does not throw.
        /// </summary>
        private static Exception Thrown(Action action)
        {
            try { action(); }
            catch (Exception e) { return e; }
            return null;
        }

        /// <summary>
        /// Station is the one member added to System.Exception, so it is the single row expected on
        /// the data tab.
        /// </summary>
        private class PumpException : Exception
        {
            public PumpException(string message, Exception inner) : base(message, inner) { }
            public int Station { get { return 7; } }
        }

        [Fact]
        public void EachInnerExceptionIsNestedUnderTheOneWrappingIt()
        {
            // Each level is thrown, so the tree nests FormatException under ArgumentException
            // under PumpException.
            Exception outer = Thrown(() => { throw new PumpException("outer", Thrown(() => { throw new ArgumentException("middle", Thrown(() => { throw new FormatException("inner"); })); })); });
            using (var form = new ErrorForm(outer))
            {
                form.Show();
                // Tabs: 1 stack, 2 exception tree, 3 data. DoEvents lets the form handle the
                // selection before the tab is read.
                form.mainTabs.SelectedIndex = 2;
                Application.DoEvents();
                TreeNode root = Assert.Single(form.exceptionTree.Nodes.Cast<TreeNode>());
                Assert.Equal(typeof(PumpException).FullName, root.Text);
                TreeNode middle = root.Nodes.Cast<TreeNode>().Single(n => n.Text == typeof(ArgumentException).FullName);
                Assert.Contains(middle.Nodes.Cast<TreeNode>(), n => n.Text == typeof(FormatException).FullName);

                // The data tab lists only what the exception adds to System.Exception.
                form.mainTabs.SelectedIndex = 3;
                Application.DoEvents();
                ListViewItem row = form.dataList.Items.Cast<ListViewItem>().Single();
                Assert.Equal("Station", row.Text);
                Assert.Equal("7", row.SubItems[1].Text);
                form.Close();
            }
        }

        // The stack tab lists one row per frame, and an inner exception that was made but never
        // thrown (no target site) is listed in the tree like the others.
        [Fact]
        public void TheStackHasARowPerFrameAndAnUnthrownInnerExceptionIsListed()
        {
            Exception outer = Thrown(() => { throw new InvalidOperationException("pump stopped", new TimeoutException("no reply")); });
            using (var form = new ErrorForm(outer))
            {
                form.Show();
                form.mainTabs.SelectedIndex = 1;
                Application.DoEvents();
                // Two frames: the throwing lambda and Thrown, where it was caught.
                Assert.Equal(2, form.stackList.Items.Count);

                form.mainTabs.SelectedIndex = 2;
                Application.DoEvents();
                TreeNode root = Assert.Single(form.exceptionTree.Nodes.Cast<TreeNode>());
                Assert.Contains(root.Nodes.Cast<TreeNode>(), n => n.Text == typeof(TimeoutException).FullName);
                form.Close();
            }
        }

        [Fact]
        public void WithoutAnExceptionTheTabsAreDisabled()
        {
            using (var form = new ErrorForm(null))
            {
                form.Show();
                Application.DoEvents();
                Assert.False(form.mainTabs.Enabled);
                form.Close();
            }
        }
    }

    public class PersistStateFormTests
    {
        private static string SettingsFile
        {
            // LocalUserAppDataPath ends in a version folder, so its parent holds one file for
            // every version.
            get { return Path.Combine(Directory.GetParent(Application.LocalUserAppDataPath).FullName, "user.Forms.config"); }
        }

        [Fact]
        public void PlacementIsKeptAcrossRuns()
        {
            // The settings file is shared, so each test takes a fresh name. The "F" keeps it a
            // valid XML element name, as a GUID may begin with a digit.
            string name = "F" + Guid.NewGuid().ToString("N");
            using (var first = new PersistStateForm { Name = name, PersistState = true, StartPosition = FormStartPosition.Manual })
            {
                first.Show();
                // Bounds are set after Show; with a manual start position the stored location is
                // used on the next open.
                first.Bounds = new Rectangle(40, 50, 420, 330);
                Application.DoEvents();
                first.Close();
            }

            var doc = new XmlDocument();
            doc.Load(SettingsFile);
            XmlNode node = doc.DocumentElement.SelectSingleNode(name);
            Assert.NotNull(node);
            Assert.Equal("420", node.Attributes["Width"].Value);

            using (var second = new PersistStateForm { Name = name, PersistState = true, StartPosition = FormStartPosition.Manual })
            {
                second.Show();
                Application.DoEvents();
                Assert.Equal(new Size(420, 330), second.Size);
                Assert.Equal(new Point(40, 50), second.Location);
                second.Close();
            }
        }

        [Fact]
        public void AStoredSizeNeverShrinksTheForm()
        {
            string name = "F" + Guid.NewGuid().ToString("N");
            using (var first = new PersistStateForm { Name = name, SaveSize = true, StartPosition = FormStartPosition.Manual })
            {
                first.Show();
                // 200 × 150 is stored, smaller than the 500 × 400 the second form is built with.
                first.Size = new Size(200, 150);
                Application.DoEvents();
                first.Close();
            }
            using (var second = new PersistStateForm { Name = name, SaveSize = true, Size = new Size(500, 400) })
            {
                second.Show();
                Application.DoEvents();
                Assert.Equal(new Size(500, 400), second.Size);
                second.Close();
            }
        }

        [Fact]
        public void AnUnreadableFileIsReplaced()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            // A file that is not XML must not stop the form; it is rewritten with a "Forms" root.
            File.WriteAllText(SettingsFile, "not xml");
            string name = "F" + Guid.NewGuid().ToString("N");
            using (var form = new PersistStateForm { Name = name, PersistState = true })
            {
                form.Show();
                Application.DoEvents();
                form.Close();
            }
            var doc = new XmlDocument();
            doc.Load(SettingsFile);
            Assert.Equal("Forms", doc.DocumentElement.Name);
            Assert.NotNull(doc.DocumentElement.SelectSingleNode(name));
        }
    }

    public class CheckTreeTests
    {
        // A click on a node's check box (its state image) checks the node, in the sizing form's
        // model tree as in ThreeStateTreeView.
        [Fact]
        public void AClickOnTheCheckBoxChecksTheNode()
        {
            // Both tree types must check a node on a click in its state image.
            foreach (TreeView tree in new TreeView[] { new ThreeStateTreeControl(), new ThreeStateTreeView() })
            using (var form = new Form())
            {
                var node = new CheckNode(null, "model", null, 1, 0);
                tree.Nodes.Add(node);
                form.Controls.Add(tree);
                form.Show();
                Application.DoEvents();
                int y = node.Bounds.Top + node.Bounds.Height / 2;
                // Scans from x = 0 to the node's left edge for the first pixel that hits the state
                // image. First throws if there is none.
                int x = Enumerable.Range(0, node.Bounds.Left).First(i => tree.HitTest(i, y).Location == TreeViewHitTestLocations.StateImage);
                // OnMouseDown is protected, so reflection calls it to click without real mouse
                // input.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                Assert.True(node.IsChecked);
            }
        }
    }
}
