/*
 * Shows one exception in a dialog with a type header and four tabs: general details, the
 * inner-exception chain, the stack trace, and properties specific to the exception's type. The
 * Load handler fills the header and the general tab, and each other tab is filled only when it is
 * first selected. One boolean flag per tab keeps each tab from being filled more than once. When
 * there is no exception, the tabs are disabled, so none of their loaders can run. "Continue"
 * closes only this dialog, while "Exit" ends the whole application.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CustomForms
{
	public class ErrorForm : CustomInputForm
	{
		public ErrorForm(Exception targetException)
		{
			InitializeComponent();
			m_TargetException = targetException;
		}

		#region Code Windows Form Designer

		//Warnung: Der folgende Deklaration ist für den Windows Form-Designer erforderlich
		//Sie kann mit dem Windows Form-Designer modifiziert werden.  
		//Verwenden Sie nicht den Code-Editor zur Bearbeitung.
		internal TextBox typeTextBox;
		internal TabControl mainTabs;
		internal TabPage generalTab;
		internal TextBox summaryBox;
		internal Label summaryLabel;
		internal TextBox sourceBox;
		internal TextBox messageBox;
		internal TextBox helpLinkBox;
		internal Label helpLinkLabel;
		internal Label sourceLabel;
		internal Label messageLabel;
		internal TabPage stackTab;
		internal ListView stackList;
		internal ColumnHeader stackColumn;
		internal TabPage innerExceptionsTab;
		internal TreeView exceptionTree;
		internal TabPage dataTab;
		internal ListView dataList;
		internal ColumnHeader keyColumn;
		internal ColumnHeader valueColumn;
		internal Label treeLabel;
		private SplitContainer splitContainer;
		private Exception m_TargetException;
		/// <summary>
		/// Each flag is set once its tab's controls are filled, so switching back to a tab does not
		/// add duplicate rows or tree nodes.
		/// </summary>
		private bool m_ErrorSummaryLoaded = false;
		private bool m_InnerExceptionLoaded = false;
		private bool m_StackTraceLoaded = false;
		private bool m_AdditionalInformationLoaded = false;

		//Für Windows.Forms-Klassen-Kompositions-Designer unbedingt erforderlich
		private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerNonUserCode()]
		private void InitializeComponent()
		{
            this.typeTextBox = new System.Windows.Forms.TextBox();
            this.mainTabs = new System.Windows.Forms.TabControl();
            this.generalTab = new System.Windows.Forms.TabPage();
            this.summaryBox = new System.Windows.Forms.TextBox();
            this.messageBox = new System.Windows.Forms.TextBox();
            this.sourceBox = new System.Windows.Forms.TextBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.summaryLabel = new System.Windows.Forms.Label();
            this.helpLinkBox = new System.Windows.Forms.TextBox();
            this.helpLinkLabel = new System.Windows.Forms.Label();
            this.sourceLabel = new System.Windows.Forms.Label();
            this.innerExceptionsTab = new System.Windows.Forms.TabPage();
            this.exceptionTree = new System.Windows.Forms.TreeView();
            this.stackTab = new System.Windows.Forms.TabPage();
            this.stackList = new System.Windows.Forms.ListView();
            this.stackColumn = new System.Windows.Forms.ColumnHeader();
            this.dataTab = new System.Windows.Forms.TabPage();
            this.dataList = new System.Windows.Forms.ListView();
            this.keyColumn = new System.Windows.Forms.ColumnHeader();
            this.valueColumn = new System.Windows.Forms.ColumnHeader();
            this.treeLabel = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.buttonPanel.SuspendLayout();
            this.mainTabs.SuspendLayout();
            this.generalTab.SuspendLayout();
            this.innerExceptionsTab.SuspendLayout();
            this.stackTab.SuspendLayout();
            this.dataTab.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // typeTextBox
            // 
            this.typeTextBox.Location = new System.Drawing.Point(187, 7);
            this.typeTextBox.Name = "m_TextBoxHeadline";
            this.typeTextBox.ReadOnly = true;
            this.typeTextBox.Size = new System.Drawing.Size(424, 20);
            this.typeTextBox.TabIndex = 27;
            this.typeTextBox.TabStop = false;
            // 
            // mainTabs
            // 
            this.mainTabs.Controls.Add(this.generalTab);
            this.mainTabs.Controls.Add(this.innerExceptionsTab);
            this.mainTabs.Controls.Add(this.stackTab);
            this.mainTabs.Controls.Add(this.dataTab);
            this.mainTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabs.Location = new System.Drawing.Point(0, 0);
            this.mainTabs.Name = "m_TabControl";
            this.mainTabs.SelectedIndex = 0;
            this.mainTabs.Size = new System.Drawing.Size(624, 279);
            this.mainTabs.TabIndex = 26;
            this.mainTabs.SelectedIndexChanged += new System.EventHandler(this.m_TabControl_SelectedIndexChanged);
            // 
            // generalTab
            // 
            this.generalTab.Controls.Add(this.summaryBox);
            this.generalTab.Controls.Add(this.messageBox);
            this.generalTab.Controls.Add(this.sourceBox);
            this.generalTab.Controls.Add(this.messageLabel);
            this.generalTab.Controls.Add(this.summaryLabel);
            this.generalTab.Controls.Add(this.helpLinkBox);
            this.generalTab.Controls.Add(this.helpLinkLabel);
            this.generalTab.Controls.Add(this.sourceLabel);
            this.generalTab.Location = new System.Drawing.Point(4, 22);
            this.generalTab.Name = "m_TabPageGeneral";
            this.generalTab.Size = new System.Drawing.Size(616, 253);
            this.generalTab.TabIndex = 0;
            this.generalTab.Text = "General";
            // 
            // summaryBox
            // 
            this.summaryBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.summaryBox.Location = new System.Drawing.Point(96, 199);
            this.summaryBox.Name = "txtStackTargetSite";
            this.summaryBox.ReadOnly = true;
            this.summaryBox.Size = new System.Drawing.Size(512, 20);
            this.summaryBox.TabIndex = 19;
            this.summaryBox.TabStop = false;
            // 
            // messageBox
            // 
            this.messageBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageBox.Location = new System.Drawing.Point(96, 8);
            this.messageBox.Multiline = true;
            this.messageBox.Name = "txtStackMessage";
            this.messageBox.ReadOnly = true;
            this.messageBox.Size = new System.Drawing.Size(512, 159);
            this.messageBox.TabIndex = 18;
            this.messageBox.TabStop = false;
            // 
            // sourceBox
            // 
            this.sourceBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sourceBox.Location = new System.Drawing.Point(96, 175);
            this.sourceBox.Name = "txtStackSource";
            this.sourceBox.ReadOnly = true;
            this.sourceBox.Size = new System.Drawing.Size(512, 20);
            this.sourceBox.TabIndex = 21;
            this.sourceBox.TabStop = false;
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.messageLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.messageLabel.Location = new System.Drawing.Point(8, 199);
            this.messageLabel.Name = "Label4";
            this.messageLabel.Size = new System.Drawing.Size(80, 16);
            this.messageLabel.TabIndex = 16;
            this.messageLabel.Text = "Message";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // summaryLabel
            // 
            this.summaryLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.summaryLabel.Location = new System.Drawing.Point(8, 8);
            this.summaryLabel.Name = "Label1";
            this.summaryLabel.Size = new System.Drawing.Size(80, 16);
            this.summaryLabel.TabIndex = 12;
            this.summaryLabel.Text = "Target";
            this.summaryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // helpLinkBox
            // 
            this.helpLinkBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpLinkBox.Location = new System.Drawing.Point(96, 223);
            this.helpLinkBox.Name = "txtStackHelpLink";
            this.helpLinkBox.ReadOnly = true;
            this.helpLinkBox.Size = new System.Drawing.Size(512, 20);
            this.helpLinkBox.TabIndex = 23;
            this.helpLinkBox.TabStop = false;
            // 
            // helpLinkLabel
            // 
            this.helpLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpLinkLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.helpLinkLabel.Location = new System.Drawing.Point(8, 223);
            this.helpLinkLabel.Name = "Label2";
            this.helpLinkLabel.Size = new System.Drawing.Size(80, 16);
            this.helpLinkLabel.TabIndex = 22;
            this.helpLinkLabel.Text = "HelpLink";
            this.helpLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sourceLabel
            // 
            this.sourceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sourceLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.sourceLabel.Location = new System.Drawing.Point(8, 175);
            this.sourceLabel.Name = "Label3";
            this.sourceLabel.Size = new System.Drawing.Size(80, 16);
            this.sourceLabel.TabIndex = 14;
            this.sourceLabel.Text = "Source";
            this.sourceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // innerExceptionsTab
            // 
            this.innerExceptionsTab.Controls.Add(this.exceptionTree);
            this.innerExceptionsTab.Location = new System.Drawing.Point(4, 22);
            this.innerExceptionsTab.Name = "m_TabPageInnerException";
            this.innerExceptionsTab.Size = new System.Drawing.Size(616, 253);
            this.innerExceptionsTab.TabIndex = 1;
            this.innerExceptionsTab.Text = "Recursive summary";
            this.innerExceptionsTab.Visible = false;
            // 
            // exceptionTree
            // 
            this.exceptionTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exceptionTree.Location = new System.Drawing.Point(8, 8);
            this.exceptionTree.Name = "m_TreeViewInnerException";
            this.exceptionTree.Size = new System.Drawing.Size(600, 239);
            this.exceptionTree.TabIndex = 0;
            // 
            // stackTab
            // 
            this.stackTab.Controls.Add(this.stackList);
            this.stackTab.Location = new System.Drawing.Point(4, 22);
            this.stackTab.Name = "m_TabPageStackTrace";
            this.stackTab.Size = new System.Drawing.Size(616, 253);
            this.stackTab.TabIndex = 2;
            this.stackTab.Text = "Stack trace";
            this.stackTab.Visible = false;
            // 
            // stackList
            // 
            this.stackList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stackList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.stackColumn});
            this.stackList.Location = new System.Drawing.Point(8, 7);
            this.stackList.Name = "m_ListViewStackTrace";
            this.stackList.Size = new System.Drawing.Size(600, 239);
            this.stackList.TabIndex = 1;
            this.stackList.UseCompatibleStateImageBehavior = false;
            this.stackList.View = System.Windows.Forms.View.Details;
            // 
            // stackColumn
            // 
            this.stackColumn.Text = "Stack trace";
            this.stackColumn.Width = 400;
            // 
            // dataTab
            // 
            this.dataTab.Controls.Add(this.dataList);
            this.dataTab.Location = new System.Drawing.Point(4, 22);
            this.dataTab.Name = "m_TabPageAdditionalInformation";
            this.dataTab.Size = new System.Drawing.Size(616, 253);
            this.dataTab.TabIndex = 3;
            this.dataTab.Text = "Authotion info";
            this.dataTab.Visible = false;
            // 
            // dataList
            // 
            this.dataList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.keyColumn,
            this.valueColumn});
            this.dataList.Location = new System.Drawing.Point(8, 8);
            this.dataList.Name = "m_ListViewAdditionalInformation";
            this.dataList.Size = new System.Drawing.Size(600, 239);
            this.dataList.TabIndex = 0;
            this.dataList.UseCompatibleStateImageBehavior = false;
            this.dataList.View = System.Windows.Forms.View.Details;
            // 
            // keyColumn
            // 
            this.keyColumn.Text = "Additional information name";
            this.keyColumn.Width = 120;
            // 
            // valueColumn
            // 
            this.valueColumn.Text = "Value";
            this.valueColumn.Width = 220;
            // 
            // treeLabel
            // 
            this.treeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.treeLabel.Location = new System.Drawing.Point(3, 9);
            this.treeLabel.Name = "Label5";
            this.treeLabel.Size = new System.Drawing.Size(200, 16);
            this.treeLabel.TabIndex = 25;
            this.treeLabel.Text = "Interim result:";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.treeLabel);
            this.splitContainer.Panel1.Controls.Add(this.typeTextBox);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.mainTabs);
            this.splitContainer.Size = new System.Drawing.Size(624, 329);
            this.splitContainer.SplitterDistance = 46;
            this.splitContainer.TabIndex = 28;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 329);
            this.buttonPanel.Size = new System.Drawing.Size(624, 30);
            // 
            // okActiveButton
            // 
            this.okActiveButton.Location = new System.Drawing.Point(468, 3);
            this.okActiveButton.Text = "Continue";
            this.okActiveButton.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // applyActiveButton
            // 
            this.applyActiveButton.Location = new System.Drawing.Point(546, 3);
            this.applyActiveButton.Text = "Exit";
            this.applyActiveButton.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // cancelActiveButton
            // 
            this.cancelActiveButton.Location = new System.Drawing.Point(1252, 3);
            // 
            // ErrorForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 359);
            this.Controls.Add(this.splitContainer);
            this.Name = "ErrorForm";
            this.ShowCancel = false;
            this.Text = "Error";
            this.Load += new System.EventHandler(this.ErrorForm_LoadEvent);
            this.Controls.SetChildIndex(this.splitContainer, 0);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.buttonPanel.ResumeLayout(false);
            this.mainTabs.ResumeLayout(false);
            this.generalTab.ResumeLayout(false);
            this.generalTab.PerformLayout();
            this.innerExceptionsTab.ResumeLayout(false);
            this.stackTab.ResumeLayout(false);
            this.dataTab.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

		protected override void Dispose(bool disposing) {
			if (disposing)
			{
				if (!(this.components == null))
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void ErrorForm_LoadEvent(object sender, System.EventArgs e)
		{
			// A null exception disables every tab and returns early, which lets the tab loaders
			// read the exception without checking for null.
			if (m_TargetException != null)
			{
				typeTextBox.Text = m_TargetException.GetType().FullName;
            }
			else
			{
                mainTabs.Enabled = false;
                typeTextBox.Text = "No current exception";
				return;
			}
			// The general tab is selected at start, so SelectedIndexChanged does not fire for it
			// and its content has to be loaded here.
			LoadErrorSummary();
		}

		/// <summary>
		/// Produces "AssemblyName [DeclaringType.Method]", for example "mscorlib
		/// [System.IO.File.Open]", or an empty string when the exception has no target site.
		/// </summary>
		private string GetStackTraceTargetSite(Exception ex)
		{
			if (ex.TargetSite == null)
			{
				return string.Empty;
			}
			return string.Format("{0} [{1}.{2}]", ex.TargetSite.DeclaringType.Assembly.GetName().Name, ex.TargetSite.DeclaringType, ex.TargetSite.Name);
		}

		private void LoadErrorSummary()
		{
			if (m_ErrorSummaryLoaded)
			{
				return ;
			}
			Exception ex = m_TargetException;
			if (ex != null)
			{
				summaryBox.Text = GetStackTraceTargetSite(ex);
				sourceBox.Text = ex.Source;
				helpLinkBox.Text = ex.HelpLink;
				messageBox.Text = ex.Message;
				m_ErrorSummaryLoaded = true;
			}
		}

		/// <summary>
		/// Collects the public properties of the runtime type whose names do not exist on
		/// System.Exception, so only subclass extras remain, such as ParamName for
		/// ArgumentException. Message is left out even when a subclass overrides it.
		/// </summary>
		private Hashtable GetDataAdditionalInformation(Exception ex)
		{
			Hashtable dictData = new Hashtable();
			PropertyInfo[] arrProps;
			arrProps = ex.GetType().GetProperties();
			foreach (PropertyInfo prop in arrProps)
			{
				System.Type t = typeof(Exception);
				if (t.GetProperty(prop.Name) == null)
				{
					dictData.Add(prop.Name, prop.GetValue(ex, null));
				}
			}
			return dictData;
		}

		private void LoadInnerExceptionSummary()
		{
			if (m_InnerExceptionLoaded)
			{
				return ;
			}
			System.Windows.Forms.TreeNode treeViewNode = default(System.Windows.Forms.TreeNode);
			Exception ie = m_TargetException;
			exceptionTree.BeginUpdate();
			treeViewNode = null;
			// Each exception's node is added under the previous exception's node, so the tree
			// nests one level per InnerException. Every node has its message and target site as
			// its first two children, and the next inner exception comes after them.
			while (!(ie == null))
			{
				System.Windows.Forms.TreeNode treeNode = new System.Windows.Forms.TreeNode(ie.GetType().FullName);
				System.Windows.Forms.TreeNode treeNodeSubChild = new System.Windows.Forms.TreeNode(ie.Message);
				System.Windows.Forms.TreeNode treeTargetSite = new System.Windows.Forms.TreeNode(GetStackTraceTargetSite(ie));
				treeNode.Nodes.Add(treeNodeSubChild);
				treeNode.Nodes.Add(treeTargetSite);

				if (treeViewNode == null)
					exceptionTree.Nodes.Add(treeNode);
				else
					treeViewNode.Nodes.Add(treeNode);

				treeViewNode = treeNode;
				ie = ie.InnerException;
			}
			exceptionTree.EndUpdate();
			m_InnerExceptionLoaded = true;
		}

		private void LoadStackTrace()
		{
			if (m_StackTraceLoaded)
			{
				return ;
			}
			string[] arrDevidedStackTrace;
			// A null stack trace yields no rows; otherwise each "\r\n"-separated line becomes one
			// row.
			arrDevidedStackTrace = m_TargetException.StackTrace == null ? new string[0] : m_TargetException.StackTrace.Split(new string[] {"\r\n"}, StringSplitOptions.None);
			foreach (string stackTraceRow in arrDevidedStackTrace)
			{
				stackList.Items.Add(new System.Windows.Forms.ListViewItem(stackTraceRow));
			}
			m_StackTraceLoaded = true;
		}

		private void LoadAuthotionInformation()
		{
			if (m_AdditionalInformationLoaded)
			{
				return ;
			}
			System.Collections.IDictionaryEnumerator additionalDataIterator = default(System.Collections.IDictionaryEnumerator);
			Hashtable dictAdditionalData;
			dictAdditionalData = GetDataAdditionalInformation(m_TargetException);
			dataList.BeginUpdate();
			dataList.Items.Clear();

			// Hashtable enumeration order is unspecified, so rows need not follow property
			// declaration order.
			additionalDataIterator = dictAdditionalData.GetEnumerator();
			while (additionalDataIterator.MoveNext())
			{
				System.Windows.Forms.ListViewItem lvAdditionalData = new System.Windows.Forms.ListViewItem(additionalDataIterator.Key.ToString());
                // A null property value gives a row with only the name, and the Value column stays
                // blank.
                if (additionalDataIterator.Value != null) {
                    lvAdditionalData.SubItems.Add(additionalDataIterator.Value.ToString());
                }
				dataList.Items.Add(lvAdditionalData);
			}
			dataList.EndUpdate();
			m_AdditionalInformationLoaded = true;
		}

		private void TabControl_SelectedIndexChanged()
		{
			int selectedIndex;
			selectedIndex = mainTabs.SelectedIndex;
			// The cases follow the order in which the tabs were added to mainTabs, so reordering
			// the tabs requires changing this switch.
			switch (selectedIndex)
			{
				case 0:
					LoadErrorSummary();
					break;
				case 1:
					LoadInnerExceptionSummary();
					break;
				case 2:
					LoadStackTrace();
					break;
				case 3:
					LoadAuthotionInformation();
					break;
			}
			return ;
		}

		private void m_TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TabControl_SelectedIndexChanged();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
            System.Windows.Forms.Application.Exit();
		}

		/// <summary>
		/// Maps to the base form's ShowOk, because the OK button is the one relabelled "Continue".
		/// </summary>
		public bool ShowContinue
		{
			get
			{
				return ShowOk;
			}
			set
			{
				ShowOk = value;
			}
		}

	}
}
