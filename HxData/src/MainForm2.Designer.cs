using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

public partial class MainForm2 : CustomForms.StdMainForm
{
    private void BuildLayout()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
        mainMenu = new System.Windows.Forms.MenuStrip();
        fileMenu = new System.Windows.Forms.ToolStripMenuItem();
        editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        editMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
        closeAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        arrangeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        toolsSeparator = new System.Windows.Forms.ToolStripSeparator();
        optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        languageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        languageItem = new GroupedMenuItem();
        userSeparator = new System.Windows.Forms.ToolStripSeparator();
        toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        windowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        fileMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
        exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        helpSeparator = new System.Windows.Forms.ToolStripSeparator();
        aboutMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
        helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        tileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        editMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
        undoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        redoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        pasteSeparator = new System.Windows.Forms.ToolStripSeparator();
        pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        copyShortcutItem = new System.Windows.Forms.ToolStripMenuItem();
        selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        selectionSeparator = new System.Windows.Forms.ToolStripSeparator();
        zoomInMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        zoomOutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        fitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        userMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        defaultMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        recentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        reportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        rulerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        cascadeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        mainToolbar = new System.Windows.Forms.ToolStrip();
        newCommand = new GroupedMenuItem();
        openProjectItem = new GroupedMenuItem();
        closeCommand = new GroupedMenuItem();
        editCommand = new GroupedMenuItem();
        saveAsItem = new GroupedMenuItem();
        saveToolButton = new System.Windows.Forms.ToolStripButton();
        exportSeparator = new System.Windows.Forms.ToolStripSeparator();
        exportPdfItem = new GroupedMenuItem();
        exportExcelItem = new GroupedMenuItem();
        printItem = new GroupedMenuItem();
        printSeparator = new System.Windows.Forms.ToolStripSeparator();
        printPreviewItem = new GroupedMenuItem();
        recentSeparator = new System.Windows.Forms.ToolStripSeparator();
        logoButton = new GroupedMenuItem();
        windowManager = new GroupedMenuItem();
        newWindowButton = new GroupedMenuItem();
        toolbarSeparator = new System.Windows.Forms.ToolStripSeparator();
        newToolButton = new System.Windows.Forms.ToolStripButton();
        modelCountButton = new System.Windows.Forms.ToolStripButton();
        mainToolStrip = new System.Windows.Forms.ToolStrip();
        regionLabel = new System.Windows.Forms.ToolStripLabel();
        regionComboBox = new System.Windows.Forms.ToolStripComboBox();
        optionsBox = new System.Windows.Forms.ToolStripComboBox();
        goButton = new System.Windows.Forms.ToolStripButton();
        toolStripContainer = new System.Windows.Forms.ToolStripContainer();
        mainMenu.SuspendLayout();
        mainToolbar.SuspendLayout();
        mainToolStrip.SuspendLayout();
        toolStripContainer.TopToolStripPanel.SuspendLayout();
        toolStripContainer.SuspendLayout();
        SuspendLayout();

        mainMenu.Dock = System.Windows.Forms.DockStyle.None;
        mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            fileMenu,
            redoMenuItem,
            zoomOutMenuItem,
            recentMenuItem,
            rulerMenuItem});
        mainMenu.Location = new System.Drawing.Point(0, 0);
        mainMenu.MdiWindowListItem = recentMenuItem;
        mainMenu.Name = StringTable.GetText2(15646);
        mainMenu.Size = new System.Drawing.Size(1028, 24);
        mainMenu.TabIndex = 2;
        mainMenu.Text = StringTable.GetText2(15654);

        fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            editMenuItem,
            editMenuItem2,
            closeAllMenuItem,
            arrangeMenuItem,
            toolsSeparator,
            optionsMenuItem,
            userSeparator,
            toolsMenuItem,
            windowMenuItem,
            fileMenuSeparator,
            exitMenuItem,
            helpSeparator,
            aboutMenuItem2,
            helpMenuItem,
            tileMenuItem,
            editMenuSeparator,
            undoMenuItem});
        fileMenu.Name = StringTable.GetText2(15665);
        fileMenu.Size = new System.Drawing.Size(37, 20);
        fileMenu.Text = StringTable.GetText2(15673);

        editMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(15679))));
        editMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        editMenuItem.Name = StringTable.GetText2(15696);
        editMenuItem.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
        editMenuItem.Size = new System.Drawing.Size(268, 22);
        editMenuItem.Text = StringTable.GetText2(15707);
        editMenuItem.Click += new System.EventHandler(CloseActiveDocument);

        editMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(15712))));
        editMenuItem2.ImageTransparentColor = System.Drawing.Color.Magenta;
        editMenuItem2.Name = StringTable.GetText2(15730);
        editMenuItem2.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
        editMenuItem2.Size = new System.Drawing.Size(268, 22);
        editMenuItem2.Text = StringTable.GetText2(15742);
        editMenuItem2.Click += new System.EventHandler(OpenRecallDialog);

        closeAllMenuItem.Name = StringTable.GetText2(15748);
        closeAllMenuItem.Size = new System.Drawing.Size(268, 22);
        closeAllMenuItem.Text = StringTable.GetText2(15780);
        closeAllMenuItem.Click += new System.EventHandler(ActivateReportWindow);

        arrangeMenuItem.Name = StringTable.GetText2(15797);
        arrangeMenuItem.Size = new System.Drawing.Size(268, 22);
        arrangeMenuItem.Text = StringTable.GetText2(15832);
        arrangeMenuItem.Click += new System.EventHandler(ActivateProjectWindow);

        toolsSeparator.Name = StringTable.GetText2(15852);
        toolsSeparator.Size = new System.Drawing.Size(265, 6);

        optionsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            languageMenuItem,
            languageItem});
        optionsMenuItem.Name = StringTable.GetText2(15871);
        optionsMenuItem.Size = new System.Drawing.Size(268, 22);
        optionsMenuItem.Text = StringTable.GetText2(15898);

        languageMenuItem.Name = StringTable.GetText2(15909);
        languageMenuItem.Size = new System.Drawing.Size(114, 22);
        languageMenuItem.Text = StringTable.GetText2(15940);
        languageMenuItem.Click += new System.EventHandler(OpenDocument);

        languageItem.ChangeAllControls = false;
        languageItem.Enabled = false;
        languageItem.Name = StringTable.GetText2(15945);
        languageItem.Size = new System.Drawing.Size(114, 22);
        languageItem.Text = StringTable.GetText2(15974);
        languageItem.Click += new System.EventHandler(SaveDocumentAs);

        userSeparator.Name = StringTable.GetText2(3182);
        userSeparator.Size = new System.Drawing.Size(265, 6);

        toolsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(15982))));
        toolsMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        toolsMenuItem.Name = StringTable.GetText2(16000);
        toolsMenuItem.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
        toolsMenuItem.Size = new System.Drawing.Size(268, 22);
        toolsMenuItem.Text = StringTable.GetText2(16012);
        toolsMenuItem.ToolTipText = StringTable.GetText2(16018);
        toolsMenuItem.Click += new System.EventHandler(RefreshViews);

        windowMenuItem.Name = StringTable.GetText2(16046);
        windowMenuItem.Size = new System.Drawing.Size(268, 22);
        windowMenuItem.Text = StringTable.GetText2(16060);
        windowMenuItem.ToolTipText = StringTable.GetText2(16069);
        windowMenuItem.Click += new System.EventHandler(ReloadActiveDocument);

        fileMenuSeparator.Name = StringTable.GetText2(16093);
        fileMenuSeparator.Size = new System.Drawing.Size(265, 6);

        exitMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(16105))));
        exitMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        exitMenuItem.Name = StringTable.GetText2(16128);
        exitMenuItem.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
        exitMenuItem.Size = new System.Drawing.Size(268, 22);
        exitMenuItem.Text = StringTable.GetText2(16145);
        exitMenuItem.Visible = false;
        exitMenuItem.Click += new System.EventHandler(ShowPreviewDialog);

        helpSeparator.Name = StringTable.GetText2(3050);
        helpSeparator.Size = new System.Drawing.Size(265, 6);
        helpSeparator.Visible = false;

        aboutMenuItem2.Name = StringTable.GetText2(16160);
        aboutMenuItem2.ShortcutKeys = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
        aboutMenuItem2.Size = new System.Drawing.Size(268, 22);
        aboutMenuItem2.Text = StringTable.GetText2(16183);
        aboutMenuItem2.ToolTipText = StringTable.GetText2(16190);
        aboutMenuItem2.Click += new System.EventHandler(HandleLogin);

        helpMenuItem.Name = StringTable.GetText2(16214);
        helpMenuItem.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
        helpMenuItem.Size = new System.Drawing.Size(268, 22);
        helpMenuItem.Text = StringTable.GetText2(16238);
        helpMenuItem.ToolTipText = StringTable.GetText2(16246);
        helpMenuItem.Click += new System.EventHandler(CheckStartupUser);

        tileMenuItem.Name = StringTable.GetText2(16297);
        tileMenuItem.ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
        tileMenuItem.Size = new System.Drawing.Size(268, 22);
        tileMenuItem.Text = StringTable.GetText2(16329);
        tileMenuItem.ToolTipText = StringTable.GetText2(16351);
        tileMenuItem.Click += new System.EventHandler(CheckLicenseOnLoad);

        editMenuSeparator.Name = StringTable.GetText2(16417);
        editMenuSeparator.Size = new System.Drawing.Size(265, 6);

        undoMenuItem.Name = StringTable.GetText2(16431);
        undoMenuItem.Size = new System.Drawing.Size(268, 22);
        undoMenuItem.Text = StringTable.GetText2(16443);
        undoMenuItem.Click += new System.EventHandler(CloseOwnedForms);

        redoMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            cutMenuItem,
            copyMenuItem,
            pasteSeparator,
            pasteMenuItem,
            copyShortcutItem,
            selectAllMenuItem,
            selectionSeparator,
            zoomInMenuItem});
        redoMenuItem.Name = StringTable.GetText2(16449);
        redoMenuItem.Size = new System.Drawing.Size(39, 20);
        redoMenuItem.Text = StringTable.GetText2(16457);
        redoMenuItem.Visible = false;

        cutMenuItem.Name = StringTable.GetText2(16463);
        cutMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
        cutMenuItem.Size = new System.Drawing.Size(144, 22);
        cutMenuItem.Text = StringTable.GetText2(16475);

        copyMenuItem.Name = StringTable.GetText2(16481);
        copyMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control;
        copyMenuItem.Size = new System.Drawing.Size(144, 22);
        copyMenuItem.Text = StringTable.GetText2(16493);

        pasteSeparator.Name = StringTable.GetText2(16499);
        pasteSeparator.Size = new System.Drawing.Size(141, 6);

        pasteMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(16511))));
        pasteMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        pasteMenuItem.Name = StringTable.GetText2(16528);
        pasteMenuItem.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
        pasteMenuItem.Size = new System.Drawing.Size(144, 22);
        pasteMenuItem.Text = StringTable.GetText2(16539);

        copyShortcutItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(16544))));
        copyShortcutItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        copyShortcutItem.Name = StringTable.GetText2(16562);
        copyShortcutItem.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
        copyShortcutItem.Size = new System.Drawing.Size(144, 22);
        copyShortcutItem.Text = StringTable.GetText2(16574);

        selectAllMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(16580))));
        selectAllMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        selectAllMenuItem.Name = StringTable.GetText2(16599);
        selectAllMenuItem.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
        selectAllMenuItem.Size = new System.Drawing.Size(144, 22);
        selectAllMenuItem.Text = StringTable.GetText2(4133);

        selectionSeparator.Name = StringTable.GetText2(16612);
        selectionSeparator.Size = new System.Drawing.Size(141, 6);

        zoomInMenuItem.Name = StringTable.GetText2(16624);
        zoomInMenuItem.Size = new System.Drawing.Size(144, 22);
        zoomInMenuItem.Text = StringTable.GetText2(16641);

        zoomOutMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            fitMenuItem,
            fileMenuItem,
            userMenuItem,
            defaultMenuItem});
        zoomOutMenuItem.Name = StringTable.GetText2(16653);
        zoomOutMenuItem.Size = new System.Drawing.Size(48, 20);
        zoomOutMenuItem.Text = StringTable.GetText2(16662);

        fitMenuItem.Name = StringTable.GetText2(16669);
        fitMenuItem.Size = new System.Drawing.Size(163, 22);
        fitMenuItem.Text = StringTable.GetText2(16687);
        fitMenuItem.Visible = false;

        fileMenuItem.Name = StringTable.GetText2(16698);
        fileMenuItem.Size = new System.Drawing.Size(163, 22);
        fileMenuItem.Text = StringTable.GetText2(16719);
        fileMenuItem.Click += new System.EventHandler(ShowAppOptionsDialog);

        userMenuItem.Image = global::IxdeTec.Properties.Resources.BitmapResource45;
        userMenuItem.Name = StringTable.GetText2(16728);
        userMenuItem.Size = new System.Drawing.Size(163, 22);
        userMenuItem.Text = StringTable.GetText2(16761);
        userMenuItem.Click += new System.EventHandler(OpenMeasurementForm);

        defaultMenuItem.Name = StringTable.GetText2(16778);
        defaultMenuItem.Size = new System.Drawing.Size(163, 22);
        defaultMenuItem.Text = StringTable.GetText2(16808);
        defaultMenuItem.Visible = false;
        defaultMenuItem.Click += new System.EventHandler(OnEmptyClick);

        recentMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            reportMenuItem});
        recentMenuItem.Name = StringTable.GetText2(16822);
        recentMenuItem.Size = new System.Drawing.Size(44, 20);
        recentMenuItem.Text = StringTable.GetText2(16844);
        recentMenuItem.Visible = false;

        reportMenuItem.AutoToolTip = true;
        reportMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        reportMenuItem.Name = StringTable.GetText2(16849);
        reportMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
        reportMenuItem.Size = new System.Drawing.Size(244, 22);
        reportMenuItem.Text = StringTable.GetText2(16880);
        reportMenuItem.ToolTipText = StringTable.GetText2(16896);
        reportMenuItem.Visible = false;

        rulerMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            cascadeMenuItem,
            aboutMenuItem});
        rulerMenuItem.Name = StringTable.GetText2(16946);
        rulerMenuItem.Size = new System.Drawing.Size(44, 20);
        rulerMenuItem.Text = StringTable.GetText2(16954);

        cascadeMenuItem.Name = StringTable.GetText2(16960);
        cascadeMenuItem.Size = new System.Drawing.Size(252, 22);
        cascadeMenuItem.Text = StringTable.GetText2(17007);
        cascadeMenuItem.Click += new System.EventHandler(ShowPressureLimits);

        aboutMenuItem.Name = StringTable.GetText2(17040);
        aboutMenuItem.Size = new System.Drawing.Size(252, 22);
        aboutMenuItem.Text = StringTable.GetText2(17053);
        aboutMenuItem.Click += new System.EventHandler(ShowSettingsDialog);

        mainToolbar.Dock = System.Windows.Forms.DockStyle.None;
        mainToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            newCommand,
            openProjectItem,
            closeCommand,
            editCommand,
            saveAsItem,
            saveToolButton,
            exportSeparator,
            exportPdfItem,
            exportExcelItem,
            printItem,
            printSeparator,
            printPreviewItem,
            recentSeparator,
            logoButton,
            windowManager,
            newWindowButton,
            toolbarSeparator,
            newToolButton,
            modelCountButton});
        mainToolbar.Location = new System.Drawing.Point(3, 24);
        mainToolbar.Name = StringTable.GetText2(17074);
        mainToolbar.Size = new System.Drawing.Size(261, 28);
        mainToolbar.TabIndex = 3;
        mainToolbar.Text = StringTable.GetText2(17083);

        newCommand.ChangeAllControls = false;
        newCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        newCommand.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17094))));
        newCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        newCommand.Name = StringTable.GetText2(17111);
        newCommand.Size = new System.Drawing.Size(28, 28);
        newCommand.Text = StringTable.GetText2(17122);
        newCommand.ToolTipText = StringTable.GetText2(17130);
        newCommand.Click += new System.EventHandler(CloseActiveDocument);
        newCommand.EnabledChanged += new System.EventHandler(SyncFileMenuState);

        openProjectItem.ChangeAllControls = false;
        openProjectItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        openProjectItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17137))));
        openProjectItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        openProjectItem.Name = StringTable.GetText2(17155);
        openProjectItem.Size = new System.Drawing.Size(28, 28);
        openProjectItem.Text = StringTable.GetText2(17167);
        openProjectItem.ToolTipText = StringTable.GetText2(17176);
        openProjectItem.Click += new System.EventHandler(OpenRecallDialog);
        openProjectItem.EnabledChanged += new System.EventHandler(SyncEditMenuState);

        closeCommand.ChangeAllControls = true;
        closeCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        closeCommand.Enabled = false;
        closeCommand.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17184))));
        closeCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        closeCommand.Name = StringTable.GetText2(17202);
        closeCommand.Size = new System.Drawing.Size(28, 28);
        closeCommand.Text = StringTable.GetText2(17214);
        closeCommand.ToolTipText = StringTable.GetText2(16018);
        closeCommand.Click += new System.EventHandler(RefreshViews);
        closeCommand.EnabledChanged += new System.EventHandler(SyncViewMenuState);
        closeCommand.MouseEnter += new System.EventHandler(OnUnusedClick);

        editCommand.ChangeAllControls = true;
        editCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        editCommand.Enabled = false;
        editCommand.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17223))));
        editCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        editCommand.Name = StringTable.GetText2(17259);
        editCommand.Size = new System.Drawing.Size(28, 28);
        editCommand.Text = StringTable.GetText2(17289);
        editCommand.ToolTipText = StringTable.GetText2(16069);
        editCommand.Click += new System.EventHandler(ReloadActiveDocument);
        editCommand.EnabledChanged += new System.EventHandler(OnNoOpClick);
        editCommand.MouseEnter += new System.EventHandler(OnUnusedClick);

        saveAsItem.ChangeAllControls = false;
        saveAsItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        saveAsItem.Enabled = false;
        saveAsItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17301))));
        saveAsItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        saveAsItem.Name = StringTable.GetText2(17320);
        saveAsItem.Size = new System.Drawing.Size(28, 28);
        saveAsItem.Text = StringTable.GetText2(17333);
        saveAsItem.ToolTipText = StringTable.GetText2(14263);
        saveAsItem.Visible = false;

        saveToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        saveToolButton.Image = global::IxdeTec.Properties.Resources.BitmapResource35;
        saveToolButton.ImageTransparentColor = System.Drawing.Color.Black;
        saveToolButton.Name = StringTable.GetText2(17340);
        saveToolButton.Size = new System.Drawing.Size(23, 25);
        saveToolButton.Text = StringTable.GetText2(17376);
        saveToolButton.ToolTipText = StringTable.GetText2(17390);
        saveToolButton.Click += new System.EventHandler(ShowPreviewDialog);
        saveToolButton.EnabledChanged += new System.EventHandler(SyncHelpMenuState);

        exportSeparator.Name = StringTable.GetText2(17412);
        exportSeparator.Size = new System.Drawing.Size(6, 28);
        exportSeparator.Visible = false;

        exportPdfItem.ChangeAllControls = false;
        exportPdfItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        exportPdfItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17424))));
        exportPdfItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        exportPdfItem.Name = StringTable.GetText2(17441);
        exportPdfItem.Size = new System.Drawing.Size(28, 28);
        exportPdfItem.Text = StringTable.GetText2(4122);
        exportPdfItem.ToolTipText = StringTable.GetText2(3091);
        exportPdfItem.Visible = false;

        exportExcelItem.ChangeAllControls = false;
        exportExcelItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        exportExcelItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17452))));
        exportExcelItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        exportExcelItem.Name = StringTable.GetText2(17470);
        exportExcelItem.Size = new System.Drawing.Size(28, 28);
        exportExcelItem.Text = StringTable.GetText2(16574);
        exportExcelItem.ToolTipText = StringTable.GetText2(3117);
        exportExcelItem.Visible = false;

        printItem.ChangeAllControls = false;
        printItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        printItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17482))));
        printItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        printItem.Name = StringTable.GetText2(17501);
        printItem.Size = new System.Drawing.Size(28, 28);
        printItem.Text = StringTable.GetText2(4133);
        printItem.ToolTipText = StringTable.GetText2(3145);
        printItem.Visible = false;

        printSeparator.Name = StringTable.GetText2(17514);
        printSeparator.Size = new System.Drawing.Size(6, 28);
        printSeparator.Visible = false;

        printPreviewItem.ChangeAllControls = false;
        printPreviewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        printPreviewItem.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17526))));
        printPreviewItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        printPreviewItem.Name = StringTable.GetText2(17544);
        printPreviewItem.Size = new System.Drawing.Size(28, 28);
        printPreviewItem.Text = StringTable.GetText2(17556);
        printPreviewItem.ToolTipText = StringTable.GetText2(17562);
        printPreviewItem.Visible = false;

        recentSeparator.Name = StringTable.GetText2(17567);
        recentSeparator.Size = new System.Drawing.Size(6, 28);

        logoButton.ChangeAllControls = false;
        logoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        logoButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17579))));
        logoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        logoButton.Name = StringTable.GetText2(17597);
        logoButton.Size = new System.Drawing.Size(28, 28);
        logoButton.Text = StringTable.GetText2(17609);
        logoButton.ToolTipText = StringTable.GetText2(17609);
        logoButton.Click += new System.EventHandler(HandleRefresh);

        windowManager.ChangeAllControls = true;
        windowManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        windowManager.Enabled = false;
        windowManager.Image = global::IxdeTec.Properties.Resources.BitmapResource17;
        windowManager.ImageTransparentColor = System.Drawing.Color.Silver;
        windowManager.Name = StringTable.GetText2(17621);
        windowManager.ShortcutKeys = System.Windows.Forms.Keys.F9;
        windowManager.Size = new System.Drawing.Size(28, 28);
        windowManager.Text = StringTable.GetText2(17649);
        windowManager.ToolTipText = StringTable.GetText2(17654);
        windowManager.Click += new System.EventHandler(ShowDetailsWindow);
        windowManager.EnabledChanged += new System.EventHandler(OnChildActivated);
        windowManager.MouseEnter += new System.EventHandler(OnUnusedClick);

        newWindowButton.ChangeAllControls = false;
        newWindowButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        newWindowButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17664))));
        newWindowButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        newWindowButton.Name = StringTable.GetText2(17697);
        newWindowButton.Size = new System.Drawing.Size(28, 28);
        newWindowButton.Text = StringTable.GetText2(17724);
        newWindowButton.ToolTipText = StringTable.GetText2(17724);
        newWindowButton.Visible = false;
        newWindowButton.Click += new System.EventHandler(OpenSecondaryForm);

        toolbarSeparator.Name = StringTable.GetText2(3003);
        toolbarSeparator.Size = new System.Drawing.Size(6, 28);

        newToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        newToolButton.Image = global::IxdeTec.Properties.Resources.BitmapResource45;
        newToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        newToolButton.Name = StringTable.GetText2(17742);
        newToolButton.Size = new System.Drawing.Size(23, 25);
        newToolButton.Text = StringTable.GetText2(16761);
        newToolButton.Click += new System.EventHandler(OpenMeasurementForm);

        modelCountButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        modelCountButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17773))));
        modelCountButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        modelCountButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        modelCountButton.Name = StringTable.GetText2(17805);
        modelCountButton.Size = new System.Drawing.Size(23, 25);
        modelCountButton.Text = StringTable.GetText2(17831);
        modelCountButton.Click += new System.EventHandler(ShowReportOptions);

        mainToolStrip.Dock = System.Windows.Forms.DockStyle.None;
        mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            regionLabel,
            regionComboBox,
            optionsBox,
            goButton});
        mainToolStrip.Location = new System.Drawing.Point(3, 52);
        mainToolStrip.Name = StringTable.GetText2(17842);
        mainToolStrip.Size = new System.Drawing.Size(338, 25);
        mainToolStrip.TabIndex = 6;
        mainToolStrip.Text = StringTable.GetText2(17083);

        regionLabel.Name = StringTable.GetText2(17858);
        regionLabel.Size = new System.Drawing.Size(78, 22);
        regionLabel.Text = StringTable.GetText2(17874);

        regionComboBox.Name = StringTable.GetText2(17886);
        regionComboBox.Size = new System.Drawing.Size(121, 25);
        regionComboBox.ToolTipText = StringTable.GetText2(17920);

        optionsBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        optionsBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        optionsBox.Name = StringTable.GetText2(17950);
        optionsBox.Size = new System.Drawing.Size(100, 25);
        optionsBox.ToolTipText = StringTable.GetText2(17977);

        goButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        goButton.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetText2(17999))));
        goButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        goButton.Name = StringTable.GetText2(18036);
        goButton.Size = new System.Drawing.Size(23, 22);
        goButton.Text = StringTable.GetText2(14091);

        toolStripContainer.BottomToolStripPanelVisible = false;
        toolStripContainer.ContentPanel.AutoScroll = true;
        toolStripContainer.ContentPanel.BackColor = System.Drawing.Color.Transparent;
        toolStripContainer.ContentPanel.ForeColor = System.Drawing.Color.Transparent;
        toolStripContainer.ContentPanel.Size = new System.Drawing.Size(1028, 0);
        toolStripContainer.ContentPanel.Visible = false;
        toolStripContainer.Dock = System.Windows.Forms.DockStyle.Top;
        toolStripContainer.LeftToolStripPanelVisible = false;
        toolStripContainer.Location = new System.Drawing.Point(0, 0);
        toolStripContainer.Name = StringTable.GetText2(18067);
        toolStripContainer.RightToolStripPanelVisible = false;
        toolStripContainer.Size = new System.Drawing.Size(1028, 76);
        toolStripContainer.TabIndex = 8;
        toolStripContainer.Text = StringTable.GetText2(18086);
        toolStripContainer.TopToolStripPanel.Controls.Add(mainMenu);
        toolStripContainer.TopToolStripPanel.Controls.Add(mainToolbar);
        toolStripContainer.TopToolStripPanel.Controls.Add(mainToolStrip);

        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        ClientSize = new System.Drawing.Size(1028, 733);
        Controls.Add(toolStripContainer);
        DoubleBuffered = true;
        Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.GetText2(8944))));
        IsMdiContainer = true;
        MainMenuStrip = mainMenu;
        Name = StringTable.GetText2(9208);
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnMainFormClosing2);
        Load += new System.EventHandler(InitializeUnitSettings);
        MdiChildActivate += new System.EventHandler(UpdateRecentMenuVisibility);
        Controls.SetChildIndex(toolStripContainer, 0);
        mainMenu.ResumeLayout(false);
        mainMenu.PerformLayout();
        mainToolbar.ResumeLayout(false);
        mainToolbar.PerformLayout();
        mainToolStrip.ResumeLayout(false);
        mainToolStrip.PerformLayout();
        toolStripContainer.TopToolStripPanel.ResumeLayout(false);
        toolStripContainer.TopToolStripPanel.PerformLayout();
        toolStripContainer.ResumeLayout(false);
        toolStripContainer.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
