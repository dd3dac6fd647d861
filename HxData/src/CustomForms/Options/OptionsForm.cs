using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace CustomForms.Options
{
    /// <summary>
    /// The options dialog: a tree of the pages (Panels) by their CategoryPath on the left, the
    /// selected page on the right under its name. OK and Apply run OptionsSaving on
    /// every page, then save the settings the form was given when AutomaticSaveSettings is set.
    /// </summary>
    public class OptionsForm : CustomInputForm
    {
        private readonly ApplicationSettingsBase settings;
        private readonly PanelCollection panels;
        private readonly SplitContainer splitter = new SplitContainer();
        private readonly TreeView categoryTree = new TreeView();
        private readonly Label categoryHeader = new Label();
        private readonly Label pathLabel = new Label();
        private readonly Panel pageHost = new Panel();

        /// <summary>
        /// With no settings, saving only runs the pages and the event.
        /// </summary>
        public OptionsForm() : this(null)
        {
        }

        public OptionsForm(ApplicationSettingsBase settings)
        {
            this.settings = settings;
            panels = new PanelCollection(this);

            splitter.Dock = DockStyle.Fill;
            // The tree keeps its width when the form is resized.
            splitter.FixedPanel = FixedPanel.Panel1;
            categoryTree.Dock = DockStyle.Fill;
            // This keeps the current category highlighted while focus is on the page.
            categoryTree.HideSelection = false;
            categoryTree.AfterSelect += OnCategorySelected;
            splitter.Panel1.Controls.Add(categoryTree);
            pageHost.Dock = DockStyle.Fill;
            pageHost.AutoScroll = true;
            pathLabel.Dock = DockStyle.Top;
            pathLabel.Height = 18;
            categoryHeader.Dock = DockStyle.Top;
            categoryHeader.Height = 24;
            categoryHeader.Font = new Font(Font, FontStyle.Bold);
            // Controls added later dock first, so the header sits on top, the path label below it,
            // and the page fills the rest.
            splitter.Panel2.Controls.Add(pageHost);
            splitter.Panel2.Controls.Add(pathLabel);
            splitter.Panel2.Controls.Add(categoryHeader);
            Controls.Add(splitter);
            // Docking is laid out from the back of the z-order to the front. Bringing the splitter
            // to the front makes it fill only the space left by the other docked controls on the
            // form.
            splitter.BringToFront();

            // OK saves in OnOk and, through its DialogResult, closes a modal form. Apply saves
            // without closing.
            okActiveButton.DialogResult = DialogResult.OK;
            cancelActiveButton.DialogResult = DialogResult.Cancel;
            AcceptButton = okActiveButton;
            CancelButton = cancelActiveButton;
            okActiveButton.Click += OnOk;
            applyActiveButton.Click += OnApply;
        }

        /// <summary>Raised when the form saves, after the pages stored their values.</summary>
        public event EventHandler OptionsSaving;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Collection<OptionsPanel> Panels
        {
            get { return panels; }
        }

        [Browsable(false)]
        public ApplicationSettingsBase Settings
        {
            get { return settings; }
        }

        [Browsable(false)]
        public OptionsPanel SelectedPanel { get; private set; }

        [DefaultValue(false)]
        public bool ApplyAlwaysEnabled { get; set; }

        /// <summary>Whether saving also saves the settings the form was given.</summary>
        [DefaultValue(true)]
        public bool AutomaticSaveSettings { get; set; } = true;

        [DefaultValue(true)]
        public bool SelectFirstPanel { get; set; } = true;

        [DefaultValue(true)]
        public bool EnableFormSplitter
        {
            get { return !splitter.IsSplitterFixed; }
            set { splitter.IsSplitterFixed = !value; }
        }

        [DefaultValue(true)]
        public bool ShowCategoryHeader
        {
            get { return categoryHeader.Visible; }
            set { categoryHeader.Visible = value; }
        }

        [DefaultValue(true)]
        public bool ShowOptionsPanelPath
        {
            get { return pathLabel.Visible; }
            set { pathLabel.Visible = value; }
        }

        [DefaultValue(true)]
        public bool ShowCategoryDescription { get; set; } = true;

        [DefaultValue(false)]
        public bool ShowOptionsDescription { get; set; }

        // Descriptions of the form's parts for the designer's property grid.
        public string CategoryHeaderDescription { get; set; }
        public string CategoryDescrDescription { get; set; }
        public string OptionsPanelPathDescription { get; set; }
        public string OptionDescrDescription { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The pages cover the whole form, so it may never be painted; the button bar is laid
            // out (CustomInputForm.OnPaint) here once.
            using (Graphics graphics = CreateGraphics())
                OnPaint(new PaintEventArgs(graphics, ClientRectangle));
            // The 180-pixel tree width is set only when at least as much width remains for the
            // page.
            if (splitter.Width > 360)
                splitter.SplitterDistance = 180;
            // Apply is only ever turned on here, never off.
            applyActiveButton.Enabled = ApplyAlwaysEnabled || applyActiveButton.Enabled;
            // This selects a page only when nothing was selected before the form was shown.
            if (SelectFirstPanel && categoryTree.SelectedNode == null && categoryTree.Nodes.Count > 0)
                categoryTree.SelectedNode = FirstPanelNode(categoryTree.Nodes);
        }

        /// <summary>Shows this page in the right pane and selects its node.</summary>
        public void SelectPanel(OptionsPanel panel)
        {
            // This early return also ends the loop when setting the tree's selected node below
            // raises AfterSelect, which calls back here with the same page. That works only
            // because SelectedPanel is set before the node is selected.
            if (panel == null || SelectedPanel == panel)
                return;
            pageHost.Controls.Clear();
            panel.Dock = DockStyle.Fill;
            pageHost.Controls.Add(panel);
            SelectedPanel = panel;
            categoryHeader.Text = PanelName(panel);
            // For CategoryPath "General\Display" and name "Fonts", this shows
            // "General\Display\Fonts".
            pathLabel.Text = string.IsNullOrEmpty(panel.CategoryPath) ? PanelName(panel) : panel.CategoryPath + "\\" + PanelName(panel);
            TreeNode node = FindNode(categoryTree.Nodes, panel);
            if (node != null && categoryTree.SelectedNode != node)
                categoryTree.SelectedNode = node;
        }

        /// <summary>Runs OptionsSaving on every page, then saves the settings when asked to.</summary>
        public void SaveOptions()
        {
            // The pages store their values first, then the settings are saved, and OptionsSaving
            // is raised last.
            foreach (OptionsPanel panel in panels)
                panel.SaveOptions(this, EventArgs.Empty);
            if (AutomaticSaveSettings && settings != null)
                settings.Save();
            EventHandler handler = OptionsSaving;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnOk(object sender, EventArgs e)
        {
            SaveOptions();
        }

        private void OnApply(object sender, EventArgs e)
        {
            SaveOptions();
        }

        private void OnCategorySelected(object sender, TreeViewEventArgs e)
        {
            // A category node has no Tag, so selecting it shows the first page beneath it. With no
            // page beneath it, the panel is null and the page already shown stays.
            OptionsPanel panel = e.Node.Tag as OptionsPanel ?? FirstPanel(e.Node.Nodes);
            SelectPanel(panel);
        }

        private void AddNode(OptionsPanel panel)
        {
            panel.OptionsForm = this;
            TreeNodeCollection nodes = categoryTree.Nodes;
            if (!string.IsNullOrEmpty(panel.CategoryPath))
            {
                // A doubled backslash yields an empty part, which becomes a category node with
                // empty text.
                foreach (string part in panel.CategoryPath.Split('\\'))
                {
                    TreeNode category = null;
                    foreach (TreeNode child in nodes)
                    {
                        // Only untagged nodes count as categories, so a page with the same text as
                        // a category is never descended into. On duplicate texts, the last match
                        // wins.
                        if (child.Tag == null && child.Text == part)
                            category = child;
                    }
                    if (category == null)
                        category = nodes.Add(part);
                    nodes = category.Nodes;
                }
            }
            nodes.Add(new TreeNode(PanelName(panel)) { Tag = panel });
            categoryTree.ExpandAll();
        }

        private static string PanelName(OptionsPanel panel)
        {
            return string.IsNullOrEmpty(panel.DisplayName) ? panel.Name : panel.DisplayName;
        }

        private void RemoveNode(OptionsPanel panel)
        {
            TreeNode node = FindNode(categoryTree.Nodes, panel);
            if (node != null)
                node.Remove();
            // A removed page that was shown is taken out of the right pane, so it stops being
            // displayed.
            if (SelectedPanel == panel)
            {
                pageHost.Controls.Remove(panel);
                SelectedPanel = null;
            }
            panel.OptionsForm = null;
        }

        /// <summary>
        /// This is a depth-first search that returns the first node tagged with the page.
        /// </summary>
        private static TreeNode FindNode(TreeNodeCollection nodes, OptionsPanel panel)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == panel)
                    return node;
                TreeNode found = FindNode(node.Nodes, panel);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// This returns the first page node in pre-order, where a category's pages come before its
        /// later siblings.
        /// </summary>
        private static TreeNode FirstPanelNode(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is OptionsPanel)
                    return node;
                TreeNode found = FirstPanelNode(node.Nodes);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static OptionsPanel FirstPanel(TreeNodeCollection nodes)
        {
            TreeNode node = FirstPanelNode(nodes);
            return node == null ? null : (OptionsPanel)node.Tag;
        }

        private sealed class PanelCollection : Collection<OptionsPanel>
        {
            private readonly OptionsForm owner;

            public PanelCollection(OptionsForm owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, OptionsPanel item)
            {
                base.InsertItem(index, item);
                owner.AddNode(item);
            }

            protected override void RemoveItem(int index)
            {
                // The item is read before removal because the index no longer refers to it
                // afterwards.
                OptionsPanel item = this[index];
                base.RemoveItem(index);
                owner.RemoveNode(item);
            }

            protected override void ClearItems()
            {
                // Nodes are removed while the items can still be enumerated, before the list is
                // emptied.
                foreach (OptionsPanel item in this)
                    owner.RemoveNode(item);
                base.ClearItems();
            }
        }
    }
}
