using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

public partial class MainWindow : CustomForms.StdMainForm
{
    private void BuildInterface()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
        this.mainMenu = new System.Windows.Forms.MenuStrip();
        this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.openMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.chineseMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.adminItem = new System.Windows.Forms.ToolStripMenuItem();
        this.exportSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.clearRecentMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.pinMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.pinCommand = new StatusSyncMenuItem();
        this.recentSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.saveAsMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.fileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.printSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.printMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.printPreviewMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.germanMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.fileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.zoomMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.resetZoomMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.viewSeparator = new System.Windows.Forms.ToolStripMenuItem();
        this.toolsSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.optionsMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.toolsSeparator2 = new System.Windows.Forms.ToolStripMenuItem();
        this.helpSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.aboutMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.updateMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.reportsMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.pageSetupMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.recentMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.englishMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.LanguageMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.companyMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.companyItem = new System.Windows.Forms.ToolStripMenuItem();
        this.exitMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.mainToolbar = new System.Windows.Forms.ToolStrip();
        this.copyCommand = new StatusSyncMenuItem();
        this.pasteCommand = new StatusSyncMenuItem();
        this.cutCommand = new StatusSyncMenuItem();
        this.calculateButton = new StatusSyncMenuItem();
        this.copyCommand2 = new StatusSyncMenuItem();
        this.newButton = new System.Windows.Forms.ToolStripButton();
        this.editSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.pasteCommand2 = new StatusSyncMenuItem();
        this.deleteCommand = new StatusSyncMenuItem();
        this.selectAllCommand = new StatusSyncMenuItem();
        this.editSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.findCommand = new StatusSyncMenuItem();
        this.findSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.newItem = new StatusSyncMenuItem();
        this.applyCommand = new StatusSyncMenuItem();
        this.refreshCommand = new StatusSyncMenuItem();
        this.toolbarSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.printButton = new System.Windows.Forms.ToolStripButton();
        this.openButton = new System.Windows.Forms.ToolStripButton();
        this.mainToolbar2 = new System.Windows.Forms.ToolStrip();
        this.regionLabel = new System.Windows.Forms.ToolStripLabel();
        this.productBox = new System.Windows.Forms.ToolStripComboBox();
        this.countBox = new System.Windows.Forms.ToolStripComboBox();
        this.goButton = new System.Windows.Forms.ToolStripButton();
        this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
        this.mainMenu.SuspendLayout();
        this.mainToolbar.SuspendLayout();
        this.mainToolbar2.SuspendLayout();
        this.toolStripContainer.TopToolStripPanel.SuspendLayout();
        this.toolStripContainer.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainMenu
        // 
        this.mainMenu.Dock = System.Windows.Forms.DockStyle.None;
        this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.fileMenu,
        this.zoomMenu,
        this.aboutMenu,
        this.englishMenu,
        this.companyMenu});
        this.mainMenu.Location = new System.Drawing.Point(0, 0);
        this.mainMenu.MdiWindowListItem = this.englishMenu;
        this.mainMenu.Name = StringTable.GetString(15840);
        this.mainMenu.Size = new System.Drawing.Size(1028, 24);
        this.mainMenu.TabIndex = 2;
        this.mainMenu.Text = StringTable.GetString(15848);
        // 
        // fileMenu
        // 
        this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.copyMenuItem,
        this.openMenu,
        this.chineseMenu,
        this.adminItem,
        this.exportSeparator,
        this.clearRecentMenu,
        this.recentSeparator,
        this.deleteMenuItem,
        this.saveAsMenu,
        this.fileSeparator1,
        this.editMenu,
        this.printSeparator,
        this.printMenu,
        this.printPreviewMenu,
        this.germanMenu,
        this.fileSeparator2,
        this.viewMenu});
        this.fileMenu.Name = StringTable.GetString(15859);
        this.fileMenu.Size = new System.Drawing.Size(37, 20);
        this.fileMenu.Text = StringTable.GetString(15867);
        // 
        // copyMenuItem
        // 
        this.copyMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(15873))));
        this.copyMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.copyMenuItem.Name = StringTable.GetString(15890);
        this.copyMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
        this.copyMenuItem.Size = new System.Drawing.Size(268, 22);
        this.copyMenuItem.Text = StringTable.GetString(15901);
        this.copyMenuItem.Click += new System.EventHandler(this.CloseActiveChild);
        // 
        // openMenu
        // 
        this.openMenu.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(15906))));
        this.openMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.openMenu.Name = StringTable.GetString(15924);
        this.openMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
        this.openMenu.Size = new System.Drawing.Size(268, 22);
        this.openMenu.Text = StringTable.GetString(15936);
        this.openMenu.Click += new System.EventHandler(this.ShowOptionsDialog);
        // 
        // chineseMenu
        // 
        this.chineseMenu.Name = StringTable.GetString(15942);
        this.chineseMenu.Size = new System.Drawing.Size(268, 22);
        this.chineseMenu.Text = StringTable.GetString(15974);
        this.chineseMenu.Click += new System.EventHandler(this.ActivateSettingsWindow);
        // 
        // adminItem
        // 
        this.adminItem.Name = StringTable.GetString(15991);
        this.adminItem.Size = new System.Drawing.Size(268, 22);
        this.adminItem.Text = StringTable.GetString(16026);
        this.adminItem.Click += new System.EventHandler(this.ActivateDataEditor);
        // 
        // exportSeparator
        // 
        this.exportSeparator.Name = StringTable.GetString(16046);
        this.exportSeparator.Size = new System.Drawing.Size(265, 6);
        // 
        // clearRecentMenu
        // 
        this.clearRecentMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.pinMenu,
        this.pinCommand});
        this.clearRecentMenu.Name = StringTable.GetString(16065);
        this.clearRecentMenu.Size = new System.Drawing.Size(268, 22);
        this.clearRecentMenu.Text = StringTable.GetString(16092);
        // 
        // pinMenu
        // 
        this.pinMenu.Name = StringTable.GetString(16103);
        this.pinMenu.Size = new System.Drawing.Size(114, 22);
        this.pinMenu.Text = StringTable.GetString(16134);
        this.pinMenu.Click += new System.EventHandler(this.OnPinMenuClick);
        // 
        // pinCommand
        // 
        this.pinCommand.ApplyToAllControls = false;
        this.pinCommand.Enabled = false;
        this.pinCommand.Name = StringTable.GetString(16139);
        this.pinCommand.Size = new System.Drawing.Size(114, 22);
        this.pinCommand.Text = StringTable.GetString(16168);
        this.pinCommand.Click += new System.EventHandler(this.OnPinCommandClick);
        // 
        // recentSeparator
        // 
        this.recentSeparator.Name = StringTable.GetString(3182);
        this.recentSeparator.Size = new System.Drawing.Size(265, 6);
        // 
        // deleteMenuItem
        // 
        this.deleteMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(16176))));
        this.deleteMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.deleteMenuItem.Name = StringTable.GetString(16194);
        this.deleteMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
        this.deleteMenuItem.Size = new System.Drawing.Size(268, 22);
        this.deleteMenuItem.Text = StringTable.GetString(16206);
        this.deleteMenuItem.ToolTipText = StringTable.GetString(16212);
        this.deleteMenuItem.Click += new System.EventHandler(this.RefreshOutput);
        // 
        // saveAsMenu
        // 
        this.saveAsMenu.Name = StringTable.GetString(16240);
        this.saveAsMenu.Size = new System.Drawing.Size(268, 22);
        this.saveAsMenu.Text = StringTable.GetString(16254);
        this.saveAsMenu.ToolTipText = StringTable.GetString(16263);
        this.saveAsMenu.Click += new System.EventHandler(this.CheckAndRecalculate);
        // 
        // fileSeparator1
        // 
        this.fileSeparator1.Name = StringTable.GetString(16287);
        this.fileSeparator1.Size = new System.Drawing.Size(265, 6);
        // 
        // editMenu
        // 
        this.editMenu.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(16299))));
        this.editMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.editMenu.Name = StringTable.GetString(16322);
        this.editMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
        this.editMenu.Size = new System.Drawing.Size(268, 22);
        this.editMenu.Text = StringTable.GetString(16339);
        this.editMenu.Visible = false;
        this.editMenu.Click += new System.EventHandler(this.OnOpenExportDialog);
        // 
        // printSeparator
        // 
        this.printSeparator.Name = StringTable.GetString(3050);
        this.printSeparator.Size = new System.Drawing.Size(265, 6);
        this.printSeparator.Visible = false;
        // 
        // printMenu
        // 
        this.printMenu.Name = StringTable.GetString(16354);
        this.printMenu.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                    | System.Windows.Forms.Keys.L)));
        this.printMenu.Size = new System.Drawing.Size(268, 22);
        this.printMenu.Text = StringTable.GetString(16377);
        this.printMenu.ToolTipText = StringTable.GetString(16384);
        this.printMenu.Click += new System.EventHandler(this.OnPrintMenuClick);
        // 
        // printPreviewMenu
        // 
        this.printPreviewMenu.Name = StringTable.GetString(16408);
        this.printPreviewMenu.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                    | System.Windows.Forms.Keys.O)));
        this.printPreviewMenu.Size = new System.Drawing.Size(268, 22);
        this.printPreviewMenu.Text = StringTable.GetString(16432);
        this.printPreviewMenu.ToolTipText = StringTable.GetString(16440);
        this.printPreviewMenu.Click += new System.EventHandler(this.OnPrintPreviewMenuClick);
        // 
        // germanMenu
        // 
        this.germanMenu.Name = StringTable.GetString(16491);
        this.germanMenu.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                    | System.Windows.Forms.Keys.U)));
        this.germanMenu.Size = new System.Drawing.Size(268, 22);
        this.germanMenu.Text = StringTable.GetString(16523);
        this.germanMenu.ToolTipText = StringTable.GetString(16545);
        this.germanMenu.Click += new System.EventHandler(this.OnGermanMenuClick);
        // 
        // fileSeparator2
        // 
        this.fileSeparator2.Name = StringTable.GetString(16611);
        this.fileSeparator2.Size = new System.Drawing.Size(265, 6);
        // 
        // viewMenu
        // 
        this.viewMenu.Name = StringTable.GetString(16625);
        this.viewMenu.Size = new System.Drawing.Size(268, 22);
        this.viewMenu.Text = StringTable.GetString(16637);
        this.viewMenu.Click += new System.EventHandler(this.OnExitCloseOwnedForms);
        // 
        // zoomMenu
        // 
        this.zoomMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.resetZoomMenu,
        this.viewSeparator,
        this.toolsSeparator1,
        this.toolsMenu,
        this.optionsMenu,
        this.toolsSeparator2,
        this.helpSeparator1,
        this.helpMenu});
        this.zoomMenu.Name = StringTable.GetString(16643);
        this.zoomMenu.Size = new System.Drawing.Size(39, 20);
        this.zoomMenu.Text = StringTable.GetString(16651);
        this.zoomMenu.Visible = false;
        // 
        // resetZoomMenu
        // 
        this.resetZoomMenu.Name = StringTable.GetString(16657);
        this.resetZoomMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
        this.resetZoomMenu.Size = new System.Drawing.Size(144, 22);
        this.resetZoomMenu.Text = StringTable.GetString(16669);
        // 
        // viewSeparator
        // 
        this.viewSeparator.Name = StringTable.GetString(16675);
        this.viewSeparator.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
        this.viewSeparator.Size = new System.Drawing.Size(144, 22);
        this.viewSeparator.Text = StringTable.GetString(16687);
        // 
        // toolsSeparator1
        // 
        this.toolsSeparator1.Name = StringTable.GetString(16693);
        this.toolsSeparator1.Size = new System.Drawing.Size(141, 6);
        // 
        // toolsMenu
        // 
        this.toolsMenu.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(16705))));
        this.toolsMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolsMenu.Name = StringTable.GetString(16722);
        this.toolsMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
        this.toolsMenu.Size = new System.Drawing.Size(144, 22);
        this.toolsMenu.Text = StringTable.GetString(16733);
        // 
        // optionsMenu
        // 
        this.optionsMenu.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(16738))));
        this.optionsMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.optionsMenu.Name = StringTable.GetString(16756);
        this.optionsMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
        this.optionsMenu.Size = new System.Drawing.Size(144, 22);
        this.optionsMenu.Text = StringTable.GetString(16768);
        // 
        // toolsSeparator2
        // 
        this.toolsSeparator2.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(16774))));
        this.toolsSeparator2.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolsSeparator2.Name = StringTable.GetString(16793);
        this.toolsSeparator2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
        this.toolsSeparator2.Size = new System.Drawing.Size(144, 22);
        this.toolsSeparator2.Text = StringTable.GetString(4133);
        // 
        // helpSeparator1
        // 
        this.helpSeparator1.Name = StringTable.GetString(16806);
        this.helpSeparator1.Size = new System.Drawing.Size(141, 6);
        // 
        // helpMenu
        // 
        this.helpMenu.Name = StringTable.GetString(16818);
        this.helpMenu.Size = new System.Drawing.Size(144, 22);
        this.helpMenu.Text = StringTable.GetString(16835);
        // 
        // aboutMenu
        // 
        this.aboutMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.updateMenu,
        this.reportsMenu,
        this.pageSetupMenu,
        this.recentMenu});
        this.aboutMenu.Name = StringTable.GetString(16847);
        this.aboutMenu.Size = new System.Drawing.Size(47, 20);
        this.aboutMenu.Text = StringTable.GetString(16856);
        // 
        // updateMenu
        // 
        this.updateMenu.Name = StringTable.GetString(16863);
        this.updateMenu.Size = new System.Drawing.Size(163, 22);
        this.updateMenu.Text = StringTable.GetString(16881);
        this.updateMenu.Visible = false;
        // 
        // reportsMenu
        // 
        this.reportsMenu.Name = StringTable.GetString(16892);
        this.reportsMenu.Size = new System.Drawing.Size(163, 22);
        this.reportsMenu.Text = StringTable.GetString(16913);
        this.reportsMenu.Click += new System.EventHandler(this.OnShowPropertiesDialog);
        // 
        // pageSetupMenu
        // 
        this.pageSetupMenu.Image = global::IxdeTec.Properties.Resources.ImageResource47;
        this.pageSetupMenu.Name = StringTable.GetString(16922);
        this.pageSetupMenu.Size = new System.Drawing.Size(163, 22);
        this.pageSetupMenu.Text = StringTable.GetString(16955);
        this.pageSetupMenu.Click += new System.EventHandler(this.OnPrintButtonClick);
        // 
        // recentMenu
        // 
        this.recentMenu.Name = StringTable.GetString(16972);
        this.recentMenu.Size = new System.Drawing.Size(163, 22);
        this.recentMenu.Text = StringTable.GetString(17002);
        this.recentMenu.Visible = false;
        this.recentMenu.Click += new System.EventHandler(this.OnRecentMenuClick);
        // 
        // englishMenu
        // 
        this.englishMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.LanguageMenu});
        this.englishMenu.Name = StringTable.GetString(17016);
        this.englishMenu.Size = new System.Drawing.Size(44, 20);
        this.englishMenu.Text = StringTable.GetString(17038);
        this.englishMenu.Visible = false;
        // 
        // LanguageMenu
        // 
        this.LanguageMenu.AutoToolTip = true;
        this.LanguageMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.LanguageMenu.Name = StringTable.GetString(17043);
        this.LanguageMenu.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                    | System.Windows.Forms.Keys.Q)));
        this.LanguageMenu.Size = new System.Drawing.Size(244, 22);
        this.LanguageMenu.Text = StringTable.GetString(17074);
        this.LanguageMenu.ToolTipText = StringTable.GetString(17090);
        this.LanguageMenu.Visible = false;
        // 
        // companyMenu
        // 
        this.companyMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.companyItem,
        this.exitMenu});
        this.companyMenu.Name = StringTable.GetString(17140);
        this.companyMenu.Size = new System.Drawing.Size(44, 20);
        this.companyMenu.Text = StringTable.GetString(17148);
        // 
        // companyItem
        // 
        this.companyItem.Name = StringTable.GetString(17154);
        this.companyItem.Size = new System.Drawing.Size(251, 22);
        this.companyItem.Text = StringTable.GetString(17201);
        this.companyItem.Click += new System.EventHandler(this.ShowDataPointWindow);
        // 
        // exitMenu
        // 
        this.exitMenu.Name = StringTable.GetString(17234);
        this.exitMenu.Size = new System.Drawing.Size(251, 22);
        this.exitMenu.Text = StringTable.GetString(17247);
        this.exitMenu.Click += new System.EventHandler(this.OnExitMenuClick);
        // 
        // mainToolbar
        // 
        this.mainToolbar.Dock = System.Windows.Forms.DockStyle.None;
        this.mainToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.copyCommand,
        this.pasteCommand,
        this.cutCommand,
        this.calculateButton,
        this.copyCommand2,
        this.newButton,
        this.editSeparator,
        this.pasteCommand2,
        this.deleteCommand,
        this.selectAllCommand,
        this.editSeparator2,
        this.findCommand,
        this.findSeparator,
        this.newItem,
        this.applyCommand,
        this.refreshCommand,
        this.toolbarSeparator,
        this.printButton,
        this.openButton});
        this.mainToolbar.Location = new System.Drawing.Point(3, 24);
        this.mainToolbar.Name = StringTable.GetString(17268);
        this.mainToolbar.Size = new System.Drawing.Size(261, 28);
        this.mainToolbar.TabIndex = 3;
        this.mainToolbar.Text = StringTable.GetString(17277);
        // 
        // copyCommand
        // 
        this.copyCommand.ApplyToAllControls = false;
        this.copyCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.copyCommand.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17288))));
        this.copyCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.copyCommand.Name = StringTable.GetString(17305);
        this.copyCommand.Size = new System.Drawing.Size(28, 28);
        this.copyCommand.Text = StringTable.GetString(17316);
        this.copyCommand.ToolTipText = StringTable.GetString(17324);
        this.copyCommand.Click += new System.EventHandler(this.CloseActiveChild);
        this.copyCommand.EnabledChanged += new System.EventHandler(this.OnUpdateCopyMenu);
        // 
        // pasteCommand
        // 
        this.pasteCommand.ApplyToAllControls = false;
        this.pasteCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.pasteCommand.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17331))));
        this.pasteCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.pasteCommand.Name = StringTable.GetString(17349);
        this.pasteCommand.Size = new System.Drawing.Size(28, 28);
        this.pasteCommand.Text = StringTable.GetString(17361);
        this.pasteCommand.ToolTipText = StringTable.GetString(17370);
        this.pasteCommand.Click += new System.EventHandler(this.ShowOptionsDialog);
        this.pasteCommand.EnabledChanged += new System.EventHandler(this.OnUpdatePasteState);
        // 
        // cutCommand
        // 
        this.cutCommand.ApplyToAllControls = true;
        this.cutCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.cutCommand.Enabled = false;
        this.cutCommand.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17378))));
        this.cutCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cutCommand.Name = StringTable.GetString(17396);
        this.cutCommand.Size = new System.Drawing.Size(28, 28);
        this.cutCommand.Text = StringTable.GetString(17408);
        this.cutCommand.ToolTipText = StringTable.GetString(16212);
        this.cutCommand.Click += new System.EventHandler(this.RefreshOutput);
        this.cutCommand.MouseEnter += new System.EventHandler(this.OnNoOpSelect);
        this.cutCommand.EnabledChanged += new System.EventHandler(this.OnUpdateDeleteMenu);
        // 
        // calculateButton
        // 
        this.calculateButton.ApplyToAllControls = true;
        this.calculateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.calculateButton.Enabled = false;
        this.calculateButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17417))));
        this.calculateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.calculateButton.Name = StringTable.GetString(17453);
        this.calculateButton.Size = new System.Drawing.Size(28, 28);
        this.calculateButton.Text = StringTable.GetString(17483);
        this.calculateButton.ToolTipText = StringTable.GetString(16263);
        this.calculateButton.Click += new System.EventHandler(this.CheckAndRecalculate);
        this.calculateButton.MouseEnter += new System.EventHandler(this.OnNoOpSelect);
        this.calculateButton.EnabledChanged += new System.EventHandler(this.OnPlaceholderClick);
        // 
        // copyCommand2
        // 
        this.copyCommand2.ApplyToAllControls = false;
        this.copyCommand2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.copyCommand2.Enabled = false;
        this.copyCommand2.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17495))));
        this.copyCommand2.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.copyCommand2.Name = StringTable.GetString(17514);
        this.copyCommand2.Size = new System.Drawing.Size(28, 28);
        this.copyCommand2.Text = StringTable.GetString(17527);
        this.copyCommand2.ToolTipText = StringTable.GetString(14242);
        this.copyCommand2.Visible = false;
        // 
        // newButton
        // 
        this.newButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.newButton.Image = global::IxdeTec.Properties.Resources.ImageResource37;
        this.newButton.ImageTransparentColor = System.Drawing.Color.Black;
        this.newButton.Name = StringTable.GetString(17534);
        this.newButton.Size = new System.Drawing.Size(23, 25);
        this.newButton.Text = StringTable.GetString(17570);
        this.newButton.ToolTipText = StringTable.GetString(17584);
        this.newButton.Click += new System.EventHandler(this.OnOpenExportDialog);
        this.newButton.EnabledChanged += new System.EventHandler(this.OnUpdatePrintMenu);
        // 
        // editSeparator
        // 
        this.editSeparator.Name = StringTable.GetString(17606);
        this.editSeparator.Size = new System.Drawing.Size(6, 28);
        this.editSeparator.Visible = false;
        // 
        // pasteCommand2
        // 
        this.pasteCommand2.ApplyToAllControls = false;
        this.pasteCommand2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.pasteCommand2.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17618))));
        this.pasteCommand2.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.pasteCommand2.Name = StringTable.GetString(17635);
        this.pasteCommand2.Size = new System.Drawing.Size(28, 28);
        this.pasteCommand2.Text = StringTable.GetString(4122);
        this.pasteCommand2.ToolTipText = StringTable.GetString(3091);
        this.pasteCommand2.Visible = false;
        // 
        // deleteCommand
        // 
        this.deleteCommand.ApplyToAllControls = false;
        this.deleteCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.deleteCommand.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17646))));
        this.deleteCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.deleteCommand.Name = StringTable.GetString(17664);
        this.deleteCommand.Size = new System.Drawing.Size(28, 28);
        this.deleteCommand.Text = StringTable.GetString(16768);
        this.deleteCommand.ToolTipText = StringTable.GetString(3117);
        this.deleteCommand.Visible = false;
        // 
        // selectAllCommand
        // 
        this.selectAllCommand.ApplyToAllControls = false;
        this.selectAllCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.selectAllCommand.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17676))));
        this.selectAllCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.selectAllCommand.Name = StringTable.GetString(17695);
        this.selectAllCommand.Size = new System.Drawing.Size(28, 28);
        this.selectAllCommand.Text = StringTable.GetString(4133);
        this.selectAllCommand.ToolTipText = StringTable.GetString(3145);
        this.selectAllCommand.Visible = false;
        // 
        // editSeparator2
        // 
        this.editSeparator2.Name = StringTable.GetString(17708);
        this.editSeparator2.Size = new System.Drawing.Size(6, 28);
        this.editSeparator2.Visible = false;
        // 
        // findCommand
        // 
        this.findCommand.ApplyToAllControls = false;
        this.findCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.findCommand.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17720))));
        this.findCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.findCommand.Name = StringTable.GetString(17738);
        this.findCommand.Size = new System.Drawing.Size(28, 28);
        this.findCommand.Text = StringTable.GetString(17750);
        this.findCommand.ToolTipText = StringTable.GetString(17756);
        this.findCommand.Visible = false;
        // 
        // findSeparator
        // 
        this.findSeparator.Name = StringTable.GetString(17761);
        this.findSeparator.Size = new System.Drawing.Size(6, 28);
        // 
        // newItem
        // 
        this.newItem.ApplyToAllControls = false;
        this.newItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.newItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17773))));
        this.newItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.newItem.Name = StringTable.GetString(17791);
        this.newItem.Size = new System.Drawing.Size(28, 28);
        this.newItem.Text = StringTable.GetString(17803);
        this.newItem.ToolTipText = StringTable.GetString(17803);
        this.newItem.Click += new System.EventHandler(this.OnNewItemClick);
        // 
        // applyCommand
        // 
        this.applyCommand.ApplyToAllControls = true;
        this.applyCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.applyCommand.Enabled = false;
        this.applyCommand.Image = global::IxdeTec.Properties.Resources.ImageResource18;
        this.applyCommand.ImageTransparentColor = System.Drawing.Color.Silver;
        this.applyCommand.Name = StringTable.GetString(17815);
        this.applyCommand.ShortcutKeys = System.Windows.Forms.Keys.F9;
        this.applyCommand.Size = new System.Drawing.Size(28, 28);
        this.applyCommand.Text = StringTable.GetString(17843);
        this.applyCommand.ToolTipText = StringTable.GetString(17848);
        this.applyCommand.Click += new System.EventHandler(this.OpenSizingDialog);
        this.applyCommand.MouseEnter += new System.EventHandler(this.OnNoOpSelect);
        this.applyCommand.EnabledChanged += new System.EventHandler(this.OnRefreshRequested);
        // 
        // refreshCommand
        // 
        this.refreshCommand.ApplyToAllControls = false;
        this.refreshCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.refreshCommand.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17858))));
        this.refreshCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.refreshCommand.Name = StringTable.GetString(17891);
        this.refreshCommand.Size = new System.Drawing.Size(28, 28);
        this.refreshCommand.Text = StringTable.GetString(17918);
        this.refreshCommand.ToolTipText = StringTable.GetString(17918);
        this.refreshCommand.Visible = false;
        this.refreshCommand.Click += new System.EventHandler(this.OnRefreshCommandClick);
        // 
        // toolbarSeparator
        // 
        this.toolbarSeparator.Name = StringTable.GetString(3003);
        this.toolbarSeparator.Size = new System.Drawing.Size(6, 28);
        // 
        // printButton
        // 
        this.printButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.printButton.Image = global::IxdeTec.Properties.Resources.ImageResource47;
        this.printButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.printButton.Name = StringTable.GetString(17936);
        this.printButton.Size = new System.Drawing.Size(23, 25);
        this.printButton.Text = StringTable.GetString(16955);
        this.printButton.Click += new System.EventHandler(this.OnPrintButtonClick);
        // 
        // openButton
        // 
        this.openButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.openButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(17967))));
        this.openButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.openButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.openButton.Name = StringTable.GetString(17999);
        this.openButton.Size = new System.Drawing.Size(23, 25);
        this.openButton.Text = StringTable.GetString(18025);
        this.openButton.Click += new System.EventHandler(this.ShowOptionsDialog2);
        // 
        // mainToolbar2
        // 
        this.mainToolbar2.Dock = System.Windows.Forms.DockStyle.None;
        this.mainToolbar2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.regionLabel,
        this.productBox,
        this.countBox,
        this.goButton});
        this.mainToolbar2.Location = new System.Drawing.Point(3, 52);
        this.mainToolbar2.Name = StringTable.GetString(18036);
        this.mainToolbar2.Size = new System.Drawing.Size(338, 25);
        this.mainToolbar2.TabIndex = 6;
        this.mainToolbar2.Text = StringTable.GetString(17277);
        // 
        // regionLabel
        // 
        this.regionLabel.Name = StringTable.GetString(18052);
        this.regionLabel.Size = new System.Drawing.Size(78, 22);
        this.regionLabel.Text = StringTable.GetString(18068);
        // 
        // productBox
        // 
        this.productBox.Name = StringTable.GetString(18080);
        this.productBox.Size = new System.Drawing.Size(121, 25);
        this.productBox.ToolTipText = StringTable.GetString(18114);
        // 
        // countBox
        // 
        this.countBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.countBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.countBox.Name = StringTable.GetString(18144);
        this.countBox.Size = new System.Drawing.Size(100, 25);
        this.countBox.ToolTipText = StringTable.GetString(18171);
        // 
        // goButton
        // 
        this.goButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.goButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(18193))));
        this.goButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.goButton.Name = StringTable.GetString(18230);
        this.goButton.Size = new System.Drawing.Size(23, 22);
        this.goButton.Text = StringTable.GetString(14070);
        // 
        // toolStripContainer
        // 
        this.toolStripContainer.BottomToolStripPanelVisible = false;
        // 
        // toolStripContainer.ContentPanel
        // 
        this.toolStripContainer.ContentPanel.AutoScroll = true;
        this.toolStripContainer.ContentPanel.BackColor = System.Drawing.Color.Transparent;
        this.toolStripContainer.ContentPanel.ForeColor = System.Drawing.Color.Transparent;
        this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(1028, 0);
        this.toolStripContainer.ContentPanel.Visible = false;
        this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Top;
        this.toolStripContainer.LeftToolStripPanelVisible = false;
        this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
        this.toolStripContainer.Name = StringTable.GetString(18261);
        this.toolStripContainer.RightToolStripPanelVisible = false;
        this.toolStripContainer.Size = new System.Drawing.Size(1028, 76);
        this.toolStripContainer.TabIndex = 8;
        this.toolStripContainer.Text = StringTable.GetString(18280);
        // 
        // toolStripContainer.TopToolStripPanel
        // 
        this.toolStripContainer.TopToolStripPanel.Controls.Add(this.mainMenu);
        this.toolStripContainer.TopToolStripPanel.Controls.Add(this.mainToolbar);
        this.toolStripContainer.TopToolStripPanel.Controls.Add(this.mainToolbar2);
        // 
        // MainWindow
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.ClientSize = new System.Drawing.Size(1028, 733);
        this.Controls.Add(this.toolStripContainer);
        this.DoubleBuffered = true;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.GetString(8944))));
        this.IsMdiContainer = true;
        this.MainMenuStrip = this.mainMenu;
        this.Name = StringTable.GetString(9208);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
        this.Load += new System.EventHandler(this.InitializeUnitSystem);
        this.MdiChildActivate += new System.EventHandler(this.OnUpdateWindowMenu);
        this.Controls.SetChildIndex(this.toolStripContainer, 0);
        this.mainMenu.ResumeLayout(false);
        this.mainMenu.PerformLayout();
        this.mainToolbar.ResumeLayout(false);
        this.mainToolbar.PerformLayout();
        this.mainToolbar2.ResumeLayout(false);
        this.mainToolbar2.PerformLayout();
        this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
        this.toolStripContainer.TopToolStripPanel.PerformLayout();
        this.toolStripContainer.ResumeLayout(false);
        this.toolStripContainer.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
