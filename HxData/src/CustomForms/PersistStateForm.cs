/*
 * A Windows Forms base form that saves its location, size and maximized state to one per-user XML
 * file when it closes, and applies them again when its control is created. SaveSettings and
 * LoadSettings both build the same path and reuse the file if it is readable; if it is missing or
 * unreadable they replace it with an empty Forms root. Each form's entry is the element matching
 * its Name, found by a recursive search, and its values are stored as attributes. The form can
 * also turn Enter into Tab through a key hook, and it can restore and raise its window with Win32
 * placement calls, falling back to managed calls when those are unavailable.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace CustomForms
{
  #region Class Definition

  public partial class PersistStateForm : Form
  {
    #region Private Constants

    /// <summary>
    /// One file holds every form's entry, so two forms with the same Name read and write the same
    /// element.
    /// </summary>
    private const string SETTINGS_FILENAME = "user.Forms.config";

    /// <summary>
    /// Win32 showCmd values written into or compared against WindowPlacement.showCmd.
    /// </summary>
    private const int SHOWCMD_ACTIVE = 1;
    private const int SHOWCMD_MAXIMIZE = 3;
    private const int SHOWCMD_MINIMIZE = 2;
    private const int SHOWCMD_NOACTIVATE = 4;
    private const int SHOWCMD_RESTORE = 9;

    #endregion Private Constants

    #region Fields (6)

    /// <summary>
    /// bPersistSize governs size and maximized state, while bPersistState governs location only.
    /// </summary>
    private bool bPersistSize;
    private bool bPersistState;
    private bool bUseEnterKeyAsTab;
    private SynchronizationContext syncContext;
    protected System.ComponentModel.IContainer components;
    private KeyHook keyHook;
    #endregion Fields

    #region Properties (5)

    [DefaultValue(true), Description("Determines if the form should automatically save its size, location, and window state.")]
    public virtual bool PersistState
    {
      // True if either flag is set, so with SaveLocation false and SaveSize true, closing still
      // saves, but only the size entries.
      get { return bPersistSize || bPersistState; }
      set
      {
        bPersistState = value;
        bPersistSize = value;
      }
    }

    [DefaultValue(true), Description("Determines if the form should automatically location.")]
    public virtual bool SaveLocation
    {
      get { return bPersistState; }
      set
      {
        bPersistState = value;
      }
    }

    [DefaultValue(true), Description("Determines if the form should automatically save its size, and window state.")]
    public virtual bool SaveSize
    {
      get { return bPersistSize; }
      set { bPersistSize = value; }
    }

    public SynchronizationContext UIContext { get { return syncContext; } }

    [DefaultValue(false), Description("Determines if the enter key should be allowed as the tab key.")]
    public bool UseEnterKeyAsTab
    {
      get
      {
        return bUseEnterKeyAsTab;
      }
      set
      {
        bUseEnterKeyAsTab = value;
        // keyHook is created in InitializeComponent, so this setter works only after the
        // constructor has run it.
        if (bUseEnterKeyAsTab)
        {
          keyHook.KeyUp += new KeyEventHandler(PersistStateForm_KeyUp);
        }
        else
        {
          keyHook.KeyUp -= new KeyEventHandler(PersistStateForm_KeyUp);
        }
      }
    }

    #endregion Properties

    #region Methods (13)

    public PersistStateForm()
    {
      InitializeComponent();
      // Captured after InitializeComponent from the thread building the form and exposed as
      // UIContext, so other code can post work back to that thread; it is null if that thread has
      // no context.
      syncContext = SynchronizationContext.Current;
    }

    // Protected Methods

    protected override void Dispose ( bool disposing )
    {
      if ( disposing )
      {
        if ( components != null )
        {
          components.Dispose();
        }
      }
      base.Dispose ( disposing );
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // Settings are written before base raises FormClosing, so they are saved even if a handler
      // then cancels the close.
      if (PersistState)
      {
        this.SaveSettings();
      }
      base.OnFormClosing(e);
    }

    protected override void OnCreateControl()
    {
      LoadSettings();
      base.OnCreateControl();
    }

    // Public Methods
    public void SaveSettings()
    {
      XmlDocument xmlDoc = new XmlDocument();
      xmlDoc.XmlResolver = null;
      // The parent of LocalUserAppDataPath drops its version folder, so every version of the
      // application shares one settings file.
      string path = Path.Combine(
        Directory.GetParent( Application.LocalUserAppDataPath ).FullName, SETTINGS_FILENAME );
			
      if (Directory.Exists(Path.GetDirectoryName(path)) == false)
      {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
      }
			
      if (File.Exists(path) == false)
      {
        CreateDefaultSettingsFile(path);
      }
			
      try
      {
        xmlDoc.Load(path);   
      }
      catch
      {
        // An unreadable file is overwritten with an empty Forms root, which discards the saved
        // entries of every form, not just this one.
        CreateDefaultSettingsFile(path);
        xmlDoc.Load(path);
      }

      // Find the or create the controls node

      XmlNode formNode = FindNode(xmlDoc.ChildNodes, this.Name );
			
      if (formNode == null)
      {
        // Forms is the root element written by CreateDefaultSettingsFile, so a new entry for this
        // form is added directly under it.
        XmlNode topNode = FindNode(xmlDoc.ChildNodes, "Forms");
        formNode = topNode.AppendChild(xmlDoc.CreateElement(this.Name));
      }

      // A minimized window is restored first so that its bounds are those of the normal window;
      // WindowState then reads Normal and is saved below as 2.
      if (this.WindowState == FormWindowState.Minimized)
      {
        IntPtr hwnd = this.Handle;
        if (hwnd != IntPtr.Zero)
        {
          WindowPlacement wp = new WindowPlacement();
          wp.length = System.Runtime.InteropServices.Marshal.SizeOf(wp);
          GetWindowPlacement(hwnd, ref wp);
          wp.showCmd = SHOWCMD_RESTORE;
          SetWindowPlacement(hwnd, ref wp);
        }
      }

      if (SaveLocation)
      {
        XmlAttribute topAttribute = GetAttribute(xmlDoc, formNode, "Top");
        XmlAttribute leftAttribute = GetAttribute(xmlDoc, formNode, "Left" );
        // For a maximized form RestoreBounds is stored, so it reopens at its earlier normal
        // rectangle and is then maximized from the saved state.
        if (this.WindowState == FormWindowState.Maximized)
        {
          topAttribute.Value = this.RestoreBounds.Top.ToString();
          leftAttribute.Value = this.RestoreBounds.Left.ToString();
        }
        else
        {
          topAttribute.Value = this.Top.ToString();
          leftAttribute.Value = this.Left.ToString();
        }
      }

      if (SaveSize)
      {
        XmlAttribute heightAttribute = GetAttribute(xmlDoc, formNode, "Height");
        XmlAttribute widthAttribute = GetAttribute(xmlDoc, formNode, "Width" );
				
        if (this.WindowState == FormWindowState.Maximized)
        {
          heightAttribute.Value = this.RestoreBounds.Height.ToString();
          widthAttribute.Value = this.RestoreBounds.Width.ToString();
        }
        else
        {
          heightAttribute.Value = this.Height.ToString();
          widthAttribute.Value = this.Width.ToString();
        }

        // LoadSettings maximizes only on 0; Normal is saved as 2, and a state matching neither
        // case keeps 0.
        int windowState = 0;

        switch(this.WindowState)
        {
          case FormWindowState.Maximized:
            windowState = 0;
            break;
          case FormWindowState.Normal:
            windowState = 2;
            break;
        }

        XmlAttribute wndStateAttribute = GetAttribute(xmlDoc, formNode, "WindowState");
        wndStateAttribute.Value = windowState.ToString();
      }
			
      // A failed write is ignored, so closing goes on without saved settings.
      try
      {
        xmlDoc.Save(path);
      }
      catch
      {
      }
    }

    public void LoadSettings()
    {
      // Get the path name of the XML settings file for this
      // user and application.

      string path = Path.Combine(
        Directory.GetParent( Application.LocalUserAppDataPath ).FullName, SETTINGS_FILENAME );

      XmlDocument xmlDoc = new XmlDocument();
      xmlDoc.XmlResolver = null;

      // Any failure, such as a missing entry (formNode null) or a missing or non-numeric
      // attribute, ends loading quietly with the designer values left in place; values applied
      // before the failure are kept.
      try
      {
        try
        {
          xmlDoc.Load(path);
        }
        catch
        {
          CreateDefaultSettingsFile(path);
          xmlDoc.Load(path);
        }

        // FIND THE SIZE AND LOCATION SETTINGS OF THE CONTROLS

        XmlNode formNode = FindNode(xmlDoc.ChildNodes, this.Name );

        if (SaveLocation)
        {
          this.Top = int.Parse(formNode.Attributes["Top"].Value);
          this.Left = int.Parse(formNode.Attributes["Left"].Value);
        }

        int formHeight;
        int formWidth;

        // if we don't have a size set or we don't want to persist the state
        // then use the size in the .designer file
        if (SaveSize)
        {
          // The saved size never shrinks the form below its current size: if the saved Height is
          // 150 and the current one 255, 255 stays; a saved 400 is applied.
          formHeight = int.Parse(formNode.Attributes["Height"].Value);

          if(Height > formHeight)
          {
            formHeight = Height;
          }

          formWidth = int.Parse(formNode.Attributes["Width"].Value);

          if(Width > formWidth)
          {
            formWidth = Width;
          }

          Height = formHeight;
          Width = formWidth;
        }
        else
        {
          formHeight = Height;
          formWidth = Width;
        }

        if (SaveSize)
        {
          // Only the value 0 maximizes; any other value leaves the window state unchanged.
          int windowState = int.Parse(formNode.Attributes["WindowState"].Value);

          if(windowState == 0)
          {
            WindowState = FormWindowState.Maximized;
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Returns the existing attribute or appends a new empty one, which callers then overwrite;
    /// xdoc is needed because an attribute must be created by its owner document.
    /// </summary>
    protected internal static XmlAttribute GetAttribute (
      XmlDocument xdoc, XmlNode formNode, string name )
    {
      // grab the attribute if it exists, otherwise create a new one
      if(formNode.Attributes.GetNamedItem(name) != null)
      {
        return formNode.Attributes.GetNamedItem(name) as XmlAttribute;
      }
      else
      {
        return formNode.Attributes.Append(xdoc.CreateAttribute(name));
      }
    }

    /// <summary>
    /// Creates or overwrites fileName with a file that holds only an empty, indented Forms root
    /// element.
    /// </summary>
    protected internal static void CreateDefaultSettingsFile ( string fileName )
    {
      XmlWriterSettings settings = new XmlWriterSettings();
			
      settings.Indent = true;
      settings.IndentChars = "    ";
      settings.CloseOutput = true;

      using (XmlWriter writer = XmlWriter.Create(fileName, settings))
      {
        try
        {
          writer.WriteStartElement( "Forms" );
				
          writer.Flush();
          writer.WriteEndElement();
        }
        finally
        {
          if(writer != null)
          {
            writer.Dispose();
          }
        }
      }
    }

    /// <summary>
    /// Depth-first search in document order for the first node whose Name matches, at any depth; it
    /// returns null if none matches. For &lt;Forms&gt;&lt;Main/&gt;&lt;/Forms&gt; and name Main,
    /// Forms does not match, its children are searched, and Main is returned.
    /// </summary>
    protected internal static XmlNode FindNode ( XmlNodeList nodes, string name )
    {
      XmlNode node = null;
			
      foreach (XmlNode childNode in nodes)
      {
        if (childNode.Name == name)
        {
          node = childNode;
        }
        else if (childNode.HasChildNodes)
        {
          // A null result from a subtree is kept and the loop moves on to the next sibling.
          node = FindNode(childNode.ChildNodes, name);
        }
				
        if (node != null)
        {
          break;
        }
      }

      return node;
    }

    private void PersistStateForm_KeyUp ( object sender, KeyEventArgs e )
    {			
      // On Enter, Tab is sent to the focused window, which moves focus to the next control in tab
      // order.
      if ( e.KeyCode == Keys.Return )
      {
        // if it is the enter key, then we are going to allow this to move to a nav control
        if(bUseEnterKeyAsTab)
        {
          SendKeys.Send("{TAB}");
        }
      }
    }
    /// <summary>
    /// Mirrors the Win32 WINDOWPLACEMENT layout; sequential order must match the native struct, and
    /// length must hold its size before GetWindowPlacement is called.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]  
    private struct WindowPlacement  
    {  
      public int length;  
      public int flags;  
      public int showCmd;  
      public Point2 ptMinPosition;  
      public Point2 ptMaxPosition;  
      public Rect2 rcNormalPosition;  
    } 

    /// <summary>
    /// Native POINT layout used inside WindowPlacement.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]  
    private struct Point2  
    {  
      public int x;  
      public int y;  
    }  

    /// <summary>
    /// Native RECT layout used inside WindowPlacement.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]  
    private struct Rect2  
    {  
      public int left;  
      public int top;  
      public int right;  
      public int bottom;  
    }

    [DllImport("user32.dll")]
    private static extern bool SetForegroundWindow(IntPtr hwnd);

    [DllImport("user32.dll")]
    private static extern bool SetWindowPlacement(IntPtr hwnd, [In] ref WindowPlacement lpwndpl);

    [DllImport("user32.dll")]
    private static extern bool GetWindowPlacement(IntPtr hwnd, [In] ref WindowPlacement lpwndpl);

    /// <summary>
    /// Reading Handle creates the window handle if it does not exist yet.
    /// </summary>
    public void BringFormToFront()
    {
      // show the initial window
      IntPtr hwnd = this.Handle;

      if (hwnd != IntPtr.Zero)
      {
        try
        {
          // The native calls sit in their own method, so when an entry point cannot be found the
          // exception reaches this catch and the managed path restores and activates the form
          // instead.
          BringToFrontNative(hwnd);
        }
        catch (EntryPointNotFoundException)
        {
          // No Win32 window placement (Mono): the same through the form itself.
          if (WindowState == FormWindowState.Minimized)
            WindowState = FormWindowState.Normal;
          Activate();
        }
      }
    }

    private static void BringToFrontNative(IntPtr hwnd)
    {
      WindowPlacement wp = new WindowPlacement();
      wp.length = System.Runtime.InteropServices.Marshal.SizeOf(wp);
      GetWindowPlacement(hwnd, ref wp);

      // Only a minimized window is restored, so a maximized one stays maximized before it is
      // brought to the foreground.
      if (wp.showCmd == SHOWCMD_MINIMIZE)
      {
        wp.showCmd = SHOWCMD_RESTORE;
        SetWindowPlacement(hwnd, ref wp);
      }
      
      SetForegroundWindow(hwnd);
    }
    #endregion Methods
  }

  #endregion Class Definition
}
