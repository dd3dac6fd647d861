namespace CustomForms
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    #endregion
    /// <summary>
    ///   Persists the state of the form. Specifically stores the size and location of the window between
    ///   uses.
    /// </summary>
    /// <example>To use PersistStateForm, simply change the form that an existing form inheites from.  The
    /// base object for <i>Form</i> is normally <i>System.Windows.Form</i>, simply change it to 
    /// <i> CustomForms.PersistStateForm</i>. This can be done in the Designer.Cs file, or
    /// if already loaded in the Visual Studio Designer go to the properties window while the form is selected
    /// and change the <i> BaseClass</i> property.  You may need to change the formal argument in the .Designer.cs file
    /// to match the new base form, the compiler will report an error if this is needed.  You may also need to 
    /// change the <i> resx </i> file if any controls were moved from one designed surface to antoher.
    /// </example>
    public class PersistStateForm : Form
    {
        #region Constants

        const string SAVE_SETTINGS_FILE_NAME = "user.Forms.config";

        const int TOP = 1;
        const int LEFT = 2;
        const int WIDTH = 3;
        const int HEIGHT = 4;
        const int SHOW = 9;

        #endregion

        #region Fields

        System.ComponentModel.IContainer components;
        KeyEventSource localEventManager;
        bool saveSize;
        bool saveLocation;
        bool enterAsTab;
        SynchronizationContext uiContext;
        #endregion

        #region Private Methods
        /// <summary>
        /// Releases the unmanaged resources used by the System.Windows.Forms.Form and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"> true to release both managed and unmanaged resources;false to release only managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///   The win form designer generated code.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new Container();
            this.Name = StringTable.GetText2(7960);

            ClientSize = new Size(271, 216);
            this.Text = StringTable.GetText2(7977);
            this.KeyPreview = true;
            this.SuspendLayout();
            // 
            // localEventManager
            // 
            this.localEventManager = new KeyEventSource(this.components);
            localEventManager.DispatchObject = this;
            // 
            // Form
            // 
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// Determines if the form should automatically save its size, location, and window state.
        /// </summary>
        [DefaultValue(true), Description("Determines if the form should automatically save its size, location, and window state.")]
        public virtual bool PersistState
        {
            // True when either flag is set, so the form saves on close if only location or only
            // size is kept; setting it writes both flags.
            get { return saveSize || saveLocation; }
            set
            {
                saveLocation = value;
                saveSize = value;
            }
        }

        /// <summary>
        /// Determines if the form should automatically location.
        /// </summary>
        [DefaultValue(true), Description("Determines if the form should automatically location.")]
        public virtual bool SaveLocation
        {
            get { return saveLocation; }
            set { saveLocation = value; }
        }

        /// <summary>
        /// Determines if the form should automatically save its size, and window state.
        /// </summary>
        [DefaultValue(true), Description("Determines if the form should automatically save its size, and window state.")]
        public virtual bool SaveSize
        {
            get { return saveSize; }
            set { saveSize = value; }
        }
        public SynchronizationContext UIContext
        {
            get { return uiContext; }
        }
        /// <summary>
        /// Determines if the enter key should be allowed as the tab key.
        /// </summary>
        [DefaultValue(false), Description("Determines if the enter key should be allowed as the tab key.")]
        public Boolean UseEnterKeyAsTab {
            get {
                return enterAsTab; 
            }
            set {
                this.enterAsTab = value;
                // Each assignment of true adds another subscription, and each false removes one.
                // Removal works with a new delegate because delegates compare equal by target and
                // method.
                if (enterAsTab == true) 
                    localEventManager.KeyDown += new KeyEventHandler(HandleEnter);
                else
                    localEventManager.KeyDown -= new KeyEventHandler(HandleEnter);
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Loading is not gated on PersistState; LoadSettings checks SaveLocation and SaveSize on
        /// their own.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (PersistState)
                SaveSettings();
            base.OnFormClosing(e);
        }
        protected override void OnCreateControl()
        {
            // Saved bounds are applied before the base handling runs.
            LoadSettings();
            base.OnCreateControl();
        }

        #endregion

        #region Public Methods

        public void SaveSettings()
        {
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            xdoc.XmlResolver = null;
            XmlNode formNode;
            // Settings live in the parent of LocalUserAppDataPath, so every form of the
            // application shares one file there, keyed by form Name.
            string fileName = Path.Combine(Directory.GetParent(Application.LocalUserAppDataPath).FullName, StringTable.GetText2(7996));

            if (!System.IO.Directory.Exists(Path.GetDirectoryName(fileName)))
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName));

            //if the file doesn't exist then create a default file.
            if (!System.IO.File.Exists(fileName))
                CreateDefaultSettingsFile(fileName);
            // An unreadable file is replaced by a fresh default, which discards the saved entries
            // of every form, not just this one.
            try
            {
                xdoc.Load(fileName);
            }
            catch
            {
                CreateDefaultSettingsFile(fileName);
                xdoc.Load(fileName);
            }
            // The search covers the whole document and matches on element name only, so two forms
            // with the same Name read and write one shared entry.
            formNode = FindNode(xdoc.ChildNodes, this.Name);
            //if the form does not have a node create one.
            if (formNode == null)
            {
                // This relies on the root element written by CreateDefaultSettingsFile being
                // present in the loaded file.
                XmlNode rootNode = FindNode(xdoc.ChildNodes, StringTable.GetText2(8014));
                formNode = rootNode.AppendChild(xdoc.CreateElement(this.Name));
            }

            if (this.WindowState == FormWindowState.Minimized)
            {
                IntPtr hwnd = this.Handle;
                if (hwnd != IntPtr.Zero)
                {
                    // Reset the min position
                    WindowPlacement wp = new WindowPlacement();
                    // SetWindowPlacement expects length to equal the marshalled size of the
                    // structure.
                    wp.length = Marshal.SizeOf(wp);
                    GetWindowPlacement(hwnd, ref wp);
                    wp.showCmd = SHOW;
                    // Set the window to the normal position.  Since we're saving in the minimized state,
                    // then on subsequent instances, the window will be minimized and you won't see, which makes
                    // for apparently disappearing apps
                    SetWindowPlacement(hwnd, ref wp);
                }
            }

            if (SaveLocation)
            {
                XmlAttribute topAtt = GetAttribute(xdoc, formNode, StringTable.GetText2(8023));
                XmlAttribute leftAtt = GetAttribute(xdoc, formNode, StringTable.GetText2(8027));

                // When maximised, RestoreBounds holds the normal bounds, so restoring later gives
                // the size and place the window had before it was maximised.
                if (this.WindowState != FormWindowState.Maximized)
                {
                    topAtt.Value = this.Top.ToString();
                    leftAtt.Value = this.Left.ToString();
                }
                else
                {
                    topAtt.Value = RestoreBounds.Top.ToString();
                    leftAtt.Value = RestoreBounds.Left.ToString();
                }
            }
            if (SaveSize)
            {
                XmlAttribute heightAtt = GetAttribute(xdoc, formNode, StringTable.GetText2(8032));
                XmlAttribute widthAtt = GetAttribute(xdoc, formNode, StringTable.GetText2(8039));

                if (this.WindowState != FormWindowState.Maximized)
                {
                    heightAtt.Value = this.Height.ToString();
                    widthAtt.Value = this.Width.ToString();
                }
                else
                {
                    heightAtt.Value = RestoreBounds.Height.ToString();
                    widthAtt.Value = RestoreBounds.Width.ToString();
                }
                // A state not listed here keeps 0, the same value written for Maximized.
                int windowState = 0;
                switch(WindowState){
                    case FormWindowState.Maximized:
                        windowState = 0x00000000;
                        break;
                    case FormWindowState.Normal:
                        windowState = 0x00000002;
                        break;
                }
                XmlAttribute windowStateAtt = GetAttribute(xdoc, formNode, StringTable.GetText2(8045));
                windowStateAtt.Value = windowState.ToString();
            }

            // Save failures are ignored so closing the form is never blocked by the settings file.
            try
            {
                xdoc.Save(fileName);
            }
            catch
            {
            }
        }

        public void LoadSettings()
        {

            string fileName = Path.Combine(Directory.GetParent(Application.LocalUserAppDataPath).FullName, StringTable.GetText2(7996));
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;

            // Any failure, such as a missing form entry or attribute or a non-numeric value, ends
            // loading silently; values already applied before the failure stay applied.
            try
            {
                try
                {
                    xdoc.Load(fileName);
                }
                catch
                {
                    // If the directory does not exist yet, this throws and the outer catch leaves
                    // the form with its designed bounds.
                    CreateDefaultSettingsFile(fileName);
                    xdoc.Load(fileName);
                }

                // Null when the form has never been saved, for example after a fresh default file;
                // the next attribute access then throws into the outer catch.
                XmlNode formNode = FindNode(xdoc.ChildNodes, this.Name);

                if (SaveLocation)
                {
                    this.Top = int.Parse(formNode.Attributes[StringTable.GetText2(8023)].Value);
                    this.Left = int.Parse(formNode.Attributes[StringTable.GetText2(8027)].Value);
                }

                int height = 0;
                int width = 0;
                if (SaveSize)
                {
                    height = int.Parse(formNode.Attributes[StringTable.GetText2(8032)].Value);
                    // The stored size never shrinks the form below its current size: stored 300,
                    // current 400 gives 400; stored 500, current 400 gives 500.
                    if (this.Height > height)
                        height = this.Height;
                    width = int.Parse(formNode.Attributes[StringTable.GetText2(8039)].Value);
                    if (this.Width > width)
                        width = this.Width;
                    this.Height = height;
                    this.Width = width;
                }
                else
                {
                    height = this.Height;
                    width = this.Width;
                }

                int mode = 0;
                if (SaveSize)
                {
                    mode = int.Parse(formNode.Attributes[StringTable.GetText2(8045)].Value);
                    // Only 0 maximises the form; any other stored value leaves WindowState
                    // unchanged.
                    if (mode == 0)
                        this.WindowState = FormWindowState.Maximized;
                }
            }
            catch 
            {
            }
        }

        protected internal static XmlAttribute GetAttribute(XmlDocument xdoc, XmlNode formNode, string name)
        {
            XmlAttribute att;

            // Never returns null: a missing attribute is appended empty and filled in by the
            // caller.
            if (formNode.Attributes.GetNamedItem(name) == null)
                att = (XmlAttribute)formNode.Attributes.Append(xdoc.CreateAttribute(name));
            else
                att = formNode.Attributes.GetNamedItem(name) as XmlAttribute;

            return att;
        }

        protected internal static void CreateDefaultSettingsFile(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.IndentChars = StringTable.GetText2(8061);
            settings.Indent = true;
            settings.CloseOutput = true;
            // Creating the writer on a file name overwrites any existing file with just an empty
            // root element.
            XmlWriter writer = XmlWriter.Create(fileName, settings);
            try
            {
                writer.WriteStartElement(StringTable.GetText2(8014));

                writer.WriteEndElement();
                writer.Flush();
            }
            finally
            {
                // CloseOutput is set, so disposing the writer also closes the file, even if
                // writing fails.
                if (writer != null)
                    ((IDisposable)writer).Dispose();
            }
        }

        protected internal static XmlNode FindNode(XmlNodeList nodes, string name)
        {
            XmlNode node = null;

            // Depth-first search; the first element in document order with a matching name wins,
            // and null is returned when none matches.
            foreach (XmlNode child in nodes)
            {
                if (child.Name == name)
                    node = child;
                else if (child.HasChildNodes)
                    node = FindNode(child.ChildNodes, name);
                if (node != null)
                    break;
            }
            return node;
        }

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WindowPlacement lpwndpl);
        public void BringFormToFront()
        {
            IntPtr handle = this.Handle;

            if (handle != IntPtr.Zero)
            {
                WindowPlacement placement = new WindowPlacement();
                placement.length = Marshal.SizeOf(placement);
                GetWindowPlacement(handle, ref placement);
                // Only a placement whose showCmd is 2 is rewritten; any other window is just
                // brought to the foreground.
                if (placement.showCmd == 2)
                {
                    placement.showCmd = SHOW;
                    SetWindowPlacement(handle, ref placement);
                }
                SetForegroundWindow(handle);
            }
        }
            [DllImport("user32.dll")]
            private static extern bool GetWindowPlacement(IntPtr hWnd, [In] ref WindowPlacement lpwndpl);

            [StructLayout(LayoutKind.Sequential)]
            private struct WindowPlacement
            {
                public int length;
                public int flags;
                public int showCmd;
                public PlacementPoint ptMinPosition;
                public PlacementPoint ptMaxPosition;
                public PlacementRect rcNormalPosition;
            }
            [StructLayout(LayoutKind.Sequential)]
            private struct PlacementPoint
            {
                /// <summary>
                /// x coordinate of point.
                /// </summary>
                public int x;
                /// <summary>
                /// y coordinate of point.
                /// </summary>
                public int y;
            }

            /// <summary>
            /// The RECT structure defines a rectangle by the coordinates of its upper-left
            /// and lower-right corners.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            private struct PlacementRect
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
            }
        
        private void HandleEnter(Object obj, KeyEventArgs args) {
            System.Windows.Forms.Keys code = args.KeyCode;
            if (code == Keys.Return)  
            {
                // The flag is checked again so a subscription left behind does nothing once the
                // option is off.
                if (enterAsTab)
                    SendKeys.Send(StringTable.GetText2(8064));
            }
        }
        #endregion
    }
}
