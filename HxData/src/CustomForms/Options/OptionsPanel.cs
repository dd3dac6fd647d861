using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CustomForms.Options
{
    /// <summary>
    /// One page of an OptionsForm. CategoryPath places it in the form's tree ("A\B" nests B under
    /// A), under its DisplayName; PanelLoaded tells whether the page was ever shown, so a page that was not shown saves
    /// nothing; OptionsSaving runs on every page when the form saves.
    /// </summary>
    public class OptionsPanel : UserControl
    {
        private bool panelLoaded;

        [DefaultValue("")]
        public string CategoryPath { get; set; } = string.Empty;

        /// <summary>The page's name in the tree and in the header; its Name when empty.</summary>
        [DefaultValue("")]
        public string DisplayName { get; set; } = string.Empty;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OptionsForm OptionsForm { get; internal set; }

        [Browsable(false)]
        public bool PanelLoaded
        {
            get { return panelLoaded; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            panelLoaded = true;
        }

        /// <summary>Stores what the page shows; called on every page when the form saves.</summary>
        protected virtual void OptionsSaving(object sender, EventArgs e)
        {
        }

        internal void SaveOptions(object sender, EventArgs e)
        {
            OptionsSaving(sender, e);
        }
    }
}
