/*
 * Shows one exception in a tabbed dialog built on CustomInputForm: a details page, the stack trace
 * split into rows, the chain of inner exceptions as a nested tree, and the subclass-only public
 * properties as name and value rows. The constructor only keeps the exception. Load fills the
 * details page, and each later tab switch calls FillData, which routes the selected page index to
 * one fill method guarded by its own flag. The inherited OK and Apply buttons are relabelled and
 * given extra click handlers, Cancel is hidden, and all three are still laid out by the base
 * form's paint-time code.
 */
namespace CustomForms
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class ErrorForm : CustomInputForm
    {
        /// <summary>
        /// Null is accepted; Load then shows a placeholder type name and disables the tabs instead
        /// of filling any page.
        /// </summary>
        private System.Exception _exception;
        /// <summary>
        /// Each flag makes its tab fill only once, so switching back to a tab adds no duplicate
        /// rows.
        /// </summary>
        private bool exceptionTabFilled;
        private bool treeTabFilled;
        private bool stackTabFilled;
        private bool dataTabFilled;
        /// <summary>
        /// Declared here as well as in the base class, so inside ErrorForm this name refers to this
        /// field and hides the base container.
        /// </summary>
        private IContainer components = null;
        internal System.Windows.Forms.TextBox typeNameBox;
        internal System.Windows.Forms.TabControl mainTabs;
        internal System.Windows.Forms.TabPage detailsTab;
        internal System.Windows.Forms.TextBox helpLinkBox;
        internal System.Windows.Forms.Label helpLinkLabel;
        internal System.Windows.Forms.TextBox sourceBox;
        internal System.Windows.Forms.TextBox messageBox;
        internal System.Windows.Forms.TextBox targetBox;
        internal System.Windows.Forms.Label messageLabel;
        internal System.Windows.Forms.Label targetLabel;
        internal System.Windows.Forms.Label sourceLabel;
        internal System.Windows.Forms.TabPage stackTab;
        internal System.Windows.Forms.ListView stackList;
        internal System.Windows.Forms.ColumnHeader stackColumn;
        internal System.Windows.Forms.TabPage treeTab;
        internal System.Windows.Forms.TreeView exceptionTree;
        internal System.Windows.Forms.TabPage dataTab;
        internal System.Windows.Forms.ListView dataList;
        internal System.Windows.Forms.ColumnHeader keyColumn;
        internal System.Windows.Forms.ColumnHeader valueColumn;
        internal System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.SplitContainer errorFormDetailsSplitter;

        /// <summary>
        /// The exception is only stored here; the controls are filled in Load and on tab changes.
        /// </summary>
        public ErrorForm(System.Exception targetException)
        {
            this.InitializeComponent();
            this._exception = targetException;
        }

        /// <summary>
        /// Only the first tab is filled here, because SelectedIndex starts at 0 and setting the
        /// initial selection does not raise SelectedIndexChanged.
        /// </summary>
        private void ErrorForm_Load(object sender, EventArgs e)
        {
            if (this._exception != null)
            {
                // FullName includes the namespace, for example System.InvalidOperationException
                // rather than InvalidOperationException.
                this.typeNameBox.Text = this._exception.GetType().FullName;
                this.FillExceptionTab();
            }
            else
            {
                // Disabling the tabs keeps the user from switching pages, so the other fill
                // methods are never reached without an exception.
                this.mainTabs.Enabled = false;
                this.typeNameBox.Text = "(无)";
            }
        }

        /// <summary>
        /// Builds "从 assembly.type.method", for example assembly "App", type
        /// "CustomForms.ErrorForm" and method "FillData" give "从
        /// App.CustomForms.ErrorForm.FillData".
        /// </summary>
        private string ExceptionFormat(System.Exception inEx)
        {
            // Without a target method the result is an empty string, which leaves the method box
            // or tree line blank instead of reading members of a null TargetSite.
            if (inEx.TargetSite == null)
            {
                return string.Empty;
            }
            return string.Format("从 {0}.{1}.{2}", inEx.TargetSite.DeclaringType.Assembly.GetName().Name, inEx.TargetSite.DeclaringType, inEx.TargetSite.Name);
        }

        private void FillExceptionTab()
        {
            // The flag makes any later call, such as selecting the first page again, return
            // without touching the boxes.
            if (this._exception == null || this.exceptionTabFilled)
            {
                return;
            }
            this.messageBox.Text = this._exception.Message;
            this.sourceBox.Text = this._exception.Source;
            this.targetBox.Text = this.ExceptionFormat(this._exception);
            this.helpLinkBox.Text = this._exception.HelpLink;
            this.exceptionTabFilled = true;
        }

        /// <summary>
        /// Keeps only properties whose names System.Exception does not declare, so a subclass
        /// property with the same name as a base one is left out as well.
        /// </summary>
        private Hashtable FindProperties(System.Exception e)
        {
            PropertyInfo pi;
            Hashtable retData = new Hashtable();
            foreach (PropertyInfo pi_loopVariable in e.GetType().GetProperties())
            {
                pi = pi_loopVariable;
                // Matching is by name only, against the public properties of System.Exception, so
                // for an ArgumentNullException only ParamName survives while Message, Source and
                // StackTrace drop out.
                if (typeof(System.Exception).GetProperty(pi.Name) == null)
                {
                    // Each getter is invoked here, so an exception thrown by any getter propagates
                    // out of FindProperties and FillViewTab.
                    retData.Add(pi.Name, pi.GetValue(e, null));
                }
            }
            return retData;
        }

        /// <summary>
        /// Each inner exception is nested under the exception that wraps it, so the outermost error
        /// is the single root and depth equals chain length.
        /// </summary>
        private void FillTreeViewTab()
        {
            System.Exception stackTraceException = this._exception;
            if (this.treeTabFilled)
            {
                return;
            }
            // parent holds the node of the previous, outer exception; for A wrapping B wrapping C
            // the tree is A > B > C, and each node also holds a message line and a method line.
            TreeNode parent = null;
            // BeginUpdate and EndUpdate bracket all the additions so the tree redraws once at the
            // end.
            this.exceptionTree.BeginUpdate();
            while (stackTraceException != null)
            {
                TreeNode exceptionNode = new TreeNode(stackTraceException.GetType().FullName);
                exceptionNode.Nodes.Add(new TreeNode(stackTraceException.Message));
                exceptionNode.Nodes.Add(new TreeNode(this.ExceptionFormat(stackTraceException)));
                if (parent != null)
                {
                    parent.Nodes.Add(exceptionNode);
                }
                else
                {
                    this.exceptionTree.Nodes.Add(exceptionNode);
                }
                parent = exceptionNode;
                // The loop ends at the first exception whose InnerException is null.
                stackTraceException = stackTraceException.InnerException;
            }
            this.exceptionTree.EndUpdate();
            this.treeTabFilled = true;
        }

        /// <summary>
        /// Hashtable enumeration order is unspecified, so rows appear in no fixed order.
        /// </summary>
        private void FillViewTab()
        {
            IDictionaryEnumerator variableEnumerator;
            if (this.dataTabFilled)
            {
                return;
            }
            Hashtable variables = this.FindProperties(this._exception);
            variableEnumerator = variables.GetEnumerator();
            this.dataList.Items.Clear();
            this.dataList.BeginUpdate();
            while (variableEnumerator.MoveNext())
            {
                // The key is a property name, so it is never null; the value, if any, goes to the
                // second column through ToString.
                ListViewItem varRow = new ListViewItem(variableEnumerator.Key.ToString());
                // A null value gives a row with only the name column filled.
                if (variableEnumerator.Value != null)
                {
                    varRow.SubItems.Add(variableEnumerator.Value.ToString());
                }
                this.dataList.Items.Add(varRow);
            }
            this.dataList.EndUpdate();
            this.dataTabFilled = true;
        }

        private void FillStackTab()
        {
            string[] stackEntries;
            if (this.stackTabFilled)
            {
                return;
            }
            // Each piece between separators becomes one row; any text before the first separator
            // becomes its own row, which may be empty.
            stackEntries = (this._exception.StackTrace ?? string.Empty).Split(new string[] { Environment.NewLine }, System.StringSplitOptions.None);
            // StringSplitOptions.None keeps empty pieces, so a trailing newline adds an empty last
            // row, and a null stack trace gives one empty row.
            for (int entryIndex = 0; entryIndex < stackEntries.Length; entryIndex++)
            {
                string entry = stackEntries[entryIndex];
                this.stackList.Items.Add(new ListViewItem(entry));
            }
            this.stackTabFilled = true;
        }

        /// <summary>
        /// Case numbers follow the order the pages were added to mainTabs (details, stack, tree,
        /// data), not each page's TabIndex; the stack page has TabIndex 2 but sits at position 1.
        /// </summary>
        private void FillData()
        {
            // SelectedIndex is -1 when no page is selected; that and any index above 3 match no
            // case, so nothing is filled.
            switch (this.mainTabs.SelectedIndex)
            {
                case 0:
                    this.FillExceptionTab();
                    break;
                case 1:
                    this.FillStackTab();
                    break;
                case 2:
                    this.FillTreeViewTab();
                    break;
                case 3:
                    this.FillViewTab();
                    break;
            }
        }

        /// <summary>
        /// Fires on every page switch, including back to a page already filled, where the called
        /// fill method returns at once.
        /// </summary>
        private void mainTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.FillData();
        }

        /// <summary>
        /// Continue closes just this dialog.
        /// </summary>
        private void okActiveButton_Click(object sender, EventArgs e)
        {
            // The base form's own handler on this button was attached first, in its
            // InitializeComponent during the base constructor, so it runs before this one;
            // OkClicked is already true when Close runs and OnFormClosing sets DialogResult.OK.
            this.Close();
        }

        /// <summary>
        /// Quit ends the whole application rather than only this form.
        /// </summary>
        private void applyActiveButton_Click(object sender, EventArgs e)
        {
            // The base handler sets ApplyClicked first; since Apply maps to no DialogResult, this
            // dialog's result stays unchanged while Application.Exit asks all open forms to close.
            Application.Exit();
        }

        /// <summary>
        /// The base form's OK button carries the continue label, so this maps onto ShowOk.
        /// </summary>
        public bool ShowContinue
        {
            get
            {
                return this.ShowOk;
            }
            set
            {
                // The ShowOk setter invalidates the form, so the change shows on the next repaint.
                this.ShowOk = value;
            }
        }

        /// <summary>
        /// this.components is this class's own field; the base class's container is disposed by
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((this.components != null))
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs after the base constructor's InitializeComponent, so it edits the inherited panel
        /// and buttons instead of creating them and adds a second click handler to OK and Apply.
        /// The Locations given match what the base layout computes for a 624-wide panel with Cancel
        /// hidden and a right margin of 3: Apply at 624 - 75 - 3 = 546, OK at 546 - 75 - 3 = 468.
        /// </summary>
        private void InitializeComponent()
        {
            this.typeNameBox = new System.Windows.Forms.TextBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.mainTabs = new System.Windows.Forms.TabControl();
            this.detailsTab = new System.Windows.Forms.TabPage();
            this.helpLinkBox = new System.Windows.Forms.TextBox();
            this.sourceBox = new System.Windows.Forms.TextBox();
            this.messageBox = new System.Windows.Forms.TextBox();
            this.targetBox = new System.Windows.Forms.TextBox();
            this.helpLinkLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.sourceLabel = new System.Windows.Forms.Label();
            this.targetLabel = new System.Windows.Forms.Label();
            this.stackTab = new System.Windows.Forms.TabPage();
            this.stackList = new System.Windows.Forms.ListView();
            this.stackColumn = new System.Windows.Forms.ColumnHeader();
            this.treeTab = new System.Windows.Forms.TabPage();
            this.exceptionTree = new System.Windows.Forms.TreeView();
            this.dataTab = new System.Windows.Forms.TabPage();
            this.dataList = new System.Windows.Forms.ListView();
            this.keyColumn = new System.Windows.Forms.ColumnHeader();
            this.valueColumn = new System.Windows.Forms.ColumnHeader();
            this.errorFormDetailsSplitter = new System.Windows.Forms.SplitContainer();
            this.buttonPanel.SuspendLayout();
            this.mainTabs.SuspendLayout();
            this.detailsTab.SuspendLayout();
            this.stackTab.SuspendLayout();
            this.treeTab.SuspendLayout();
            this.dataTab.SuspendLayout();
            this.errorFormDetailsSplitter.Panel1.SuspendLayout();
            this.errorFormDetailsSplitter.Panel2.SuspendLayout();
            this.errorFormDetailsSplitter.SuspendLayout();
            this.SuspendLayout();
            //
            //cancelActiveButton
            //
            this.cancelActiveButton.Location = new System.Drawing.Point(1252, 3);
            //
            //okActiveButton
            //
            this.okActiveButton.Location = new System.Drawing.Point(468, 3);
            this.okActiveButton.Text = "继续";
            this.okActiveButton.Click += new System.EventHandler(this.okActiveButton_Click);
            //
            //applyActiveButton
            //
            this.applyActiveButton.Location = new System.Drawing.Point(546, 3);
            this.applyActiveButton.Text = "退出";
            this.applyActiveButton.Click += new System.EventHandler(this.applyActiveButton_Click);
            //
            //buttonPanel
            //
            this.buttonPanel.Location = new System.Drawing.Point(0, 329);
            this.buttonPanel.Size = new System.Drawing.Size(624, 30);
            //
            //typeNameBox
            //
            this.typeNameBox.Location = new System.Drawing.Point(187, 7);
            this.typeNameBox.Name = "errorTypeBox";
            this.typeNameBox.ReadOnly = true;
            this.typeNameBox.Size = new System.Drawing.Size(424, 20);
            this.typeNameBox.TabIndex = 27;
            this.typeNameBox.TabStop = false;
            //
            //typeLabel
            //
            this.typeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.typeLabel.Location = new System.Drawing.Point(3, 9);
            this.typeLabel.Name = "_ErrorTypeLabel";
            this.typeLabel.Size = new System.Drawing.Size(200, 16);
            this.typeLabel.TabIndex = 25;
            this.typeLabel.Text = "错误:";
            //
            //mainTabs
            //
            this.mainTabs.Controls.Add(this.detailsTab);
            this.mainTabs.Controls.Add(this.stackTab);
            this.mainTabs.Controls.Add(this.treeTab);
            this.mainTabs.Controls.Add(this.dataTab);
            this.mainTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabs.Location = new System.Drawing.Point(0, 0);
            this.mainTabs.Name = "errorViewControl";
            this.mainTabs.SelectedIndex = 0;
            this.mainTabs.Size = new System.Drawing.Size(624, 279);
            this.mainTabs.TabIndex = 26;
            this.mainTabs.SelectedIndexChanged += new System.EventHandler(this.mainTabs_SelectedIndexChanged);
            //
            //detailsTab
            //
            this.detailsTab.Controls.Add(this.helpLinkLabel);
            this.detailsTab.Controls.Add(this.targetLabel);
            this.detailsTab.Controls.Add(this.sourceLabel);
            this.detailsTab.Controls.Add(this.messageLabel);
            this.detailsTab.Controls.Add(this.helpLinkBox);
            this.detailsTab.Controls.Add(this.sourceBox);
            this.detailsTab.Controls.Add(this.messageBox);
            this.detailsTab.Controls.Add(this.targetBox);
            this.detailsTab.Location = new System.Drawing.Point(4, 22);
            this.detailsTab.Name = "exceptionInfoTab";
            this.detailsTab.Size = new System.Drawing.Size(616, 253);
            this.detailsTab.TabIndex = 0;
            this.detailsTab.Text = "常规信息";
            //
            //helpLinkBox
            //
            this.helpLinkBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.helpLinkBox.Location = new System.Drawing.Point(96, 223);
            this.helpLinkBox.Name = "helpLinkBox";
            this.helpLinkBox.ReadOnly = true;
            this.helpLinkBox.Size = new System.Drawing.Size(512, 20);
            this.helpLinkBox.TabIndex = 23;
            this.helpLinkBox.TabStop = false;
            //
            //sourceBox
            //
            this.sourceBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.sourceBox.Location = new System.Drawing.Point(96, 175);
            this.sourceBox.Name = "sourceBox";
            this.sourceBox.ReadOnly = true;
            this.sourceBox.Size = new System.Drawing.Size(512, 20);
            this.sourceBox.TabIndex = 21;
            this.sourceBox.TabStop = false;
            //
            //messageBox
            //
            this.messageBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.messageBox.Location = new System.Drawing.Point(96, 8);
            this.messageBox.Multiline = true;
            this.messageBox.Name = "messageBox";
            this.messageBox.ReadOnly = true;
            this.messageBox.Size = new System.Drawing.Size(512, 159);
            this.messageBox.TabIndex = 18;
            this.messageBox.TabStop = false;
            //
            //targetBox
            //
            this.targetBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.targetBox.Location = new System.Drawing.Point(96, 199);
            this.targetBox.Name = "methodBox";
            this.targetBox.ReadOnly = true;
            this.targetBox.Size = new System.Drawing.Size(512, 20);
            this.targetBox.TabIndex = 19;
            this.targetBox.TabStop = false;
            //
            //helpLinkLabel
            //
            this.helpLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.helpLinkLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.helpLinkLabel.Location = new System.Drawing.Point(8, 223);
            this.helpLinkLabel.Name = "helpLinkLabel";
            this.helpLinkLabel.Size = new System.Drawing.Size(80, 16);
            this.helpLinkLabel.TabIndex = 22;
            this.helpLinkLabel.Text = "帮助链接:";
            this.helpLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //messageLabel
            //
            this.messageLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.messageLabel.Location = new System.Drawing.Point(8, 8);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(80, 16);
            this.messageLabel.TabIndex = 12;
            this.messageLabel.Text = "消息:";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //sourceLabel
            //
            this.sourceLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.sourceLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.sourceLabel.Location = new System.Drawing.Point(8, 175);
            this.sourceLabel.Name = "sourceLabel";
            this.sourceLabel.Size = new System.Drawing.Size(80, 16);
            this.sourceLabel.TabIndex = 14;
            this.sourceLabel.Text = "来源:";
            this.sourceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //targetLabel
            //
            this.targetLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.targetLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.targetLabel.Location = new System.Drawing.Point(8, 199);
            this.targetLabel.Name = "methodLabel";
            this.targetLabel.Size = new System.Drawing.Size(80, 16);
            this.targetLabel.TabIndex = 16;
            this.targetLabel.Text = "方法:";
            this.targetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //stackTab
            //
            this.stackTab.Controls.Add(this.stackList);
            this.stackTab.Location = new System.Drawing.Point(4, 22);
            this.stackTab.Name = "stackTraceTab";
            this.stackTab.Size = new System.Drawing.Size(616, 253);
            this.stackTab.TabIndex = 2;
            this.stackTab.Text = "堆栈跟踪";
            this.stackTab.Visible = false;
            //
            //stackList
            //
            this.stackList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.stackList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.stackColumn });
            this.stackList.Location = new System.Drawing.Point(8, 7);
            this.stackList.Name = "stackTraceView";
            this.stackList.Size = new System.Drawing.Size(600, 239);
            this.stackList.TabIndex = 1;
            this.stackList.UseCompatibleStateImageBehavior = false;
            this.stackList.View = System.Windows.Forms.View.Details;
            //
            //stackColumn
            //
            this.stackColumn.Text = "错误";
            this.stackColumn.Width = 400;
            //
            //treeTab
            //
            this.treeTab.Controls.Add(this.exceptionTree);
            this.treeTab.Location = new System.Drawing.Point(4, 22);
            this.treeTab.Name = "treeViewTab";
            this.treeTab.Size = new System.Drawing.Size(616, 253);
            this.treeTab.TabIndex = 1;
            this.treeTab.Text = "树形视图";
            this.treeTab.Visible = false;
            //
            //exceptionTree
            //
            this.exceptionTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.exceptionTree.Location = new System.Drawing.Point(8, 8);
            this.exceptionTree.Name = "treeViewTree";
            this.exceptionTree.Size = new System.Drawing.Size(600, 239);
            this.exceptionTree.TabIndex = 0;
            //
            //dataTab
            //
            this.dataTab.Controls.Add(this.dataList);
            this.dataTab.Location = new System.Drawing.Point(4, 22);
            this.dataTab.Name = "variableViewTab";
            this.dataTab.Size = new System.Drawing.Size(616, 253);
            this.dataTab.TabIndex = 3;
            this.dataTab.Text = "变量视图";
            this.dataTab.Visible = false;
            //
            //dataList
            //
            this.dataList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dataList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.keyColumn, this.valueColumn });
            this.dataList.Location = new System.Drawing.Point(8, 8);
            this.dataList.Name = "variableViewView";
            this.dataList.Size = new System.Drawing.Size(600, 239);
            this.dataList.TabIndex = 0;
            this.dataList.UseCompatibleStateImageBehavior = false;
            this.dataList.View = System.Windows.Forms.View.Details;
            //
            //keyColumn
            //
            this.keyColumn.Text = "名字";
            this.keyColumn.Width = 120;
            //
            //valueColumn
            //
            this.valueColumn.Text = "值";
            this.valueColumn.Width = 220;
            //
            //errorFormDetailsSplitter
            //
            this.errorFormDetailsSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.errorFormDetailsSplitter.Location = new System.Drawing.Point(0, 0);
            this.errorFormDetailsSplitter.Name = "errorFormDetailsSplitter";
            this.errorFormDetailsSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            //
            //errorFormDetailsSplitter.Panel1
            //
            this.errorFormDetailsSplitter.Panel1.Controls.Add(this.typeNameBox);
            this.errorFormDetailsSplitter.Panel1.Controls.Add(this.typeLabel);
            //
            //errorFormDetailsSplitter.Panel2
            //
            this.errorFormDetailsSplitter.Panel2.Controls.Add(this.mainTabs);
            this.errorFormDetailsSplitter.Size = new System.Drawing.Size(624, 329);
            this.errorFormDetailsSplitter.SplitterDistance = 46;
            this.errorFormDetailsSplitter.TabIndex = 28;
            //
            //ErrorForm
            //
            this.ClientSize = new System.Drawing.Size(624, 359);
            this.Controls.Add(this.errorFormDetailsSplitter);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.errorFormDetailsSplitter, 0);
            this.Name = "ErrorForm";
            this.ShowCancel = false;
            this.Text = "错误";
            this.Load += new System.EventHandler(this.ErrorForm_Load);
            this.mainTabs.ResumeLayout(false);
            this.detailsTab.ResumeLayout(false);
            this.detailsTab.PerformLayout();
            this.stackTab.ResumeLayout(false);
            this.treeTab.ResumeLayout(false);
            this.dataTab.ResumeLayout(false);
            this.errorFormDetailsSplitter.Panel1.ResumeLayout(false);
            this.errorFormDetailsSplitter.Panel1.PerformLayout();
            this.errorFormDetailsSplitter.Panel2.ResumeLayout(false);
            this.errorFormDetailsSplitter.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
