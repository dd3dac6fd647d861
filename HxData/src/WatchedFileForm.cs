/*
 * A small dialog with a message and a Cancel button that stays open until the lock file at
 * FileLock.LockFilePath is deleted, then closes itself. Clicking Cancel sets CloseRequested to
 * true before closing. An automatic close leaves it false, so the caller can tell the two apart.
 * The watcher's Deleted event arrives off the UI thread and is marshalled through UIContext before
 * the form is closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CustomForms;

public class WatchedFileForm : PersistStateForm {
	private IContainer components;
	private Label confirmationMessageLabel;
	private Button cancelButton;
	private bool wasSheetConflictFormClosedAuto;
	public WatchedFileForm() {
		InitializeComponent();
		SaveLocation = false;
		SaveSize = false;
		CloseRequested = false;
		FileSystemWatcher fileWatcher = new FileSystemWatcher();
		// Adding the watcher to components ties its lifetime to the form, so Dispose stops it from
		// raising further events.
		components = new Container();
		components.Add(fileWatcher);
		// A FileSystemWatcher watches a directory, so the lock file's parent is watched with a
		// filter on the lock file's name alone.
		fileWatcher.Path = Directory.GetParent(FileLock.LockFilePath).FullName;
		fileWatcher.Filter = Path.GetFileName(FileLock.LockFilePath);
		fileWatcher.Deleted += fileWatcher_Deleted;
		fileWatcher.EnableRaisingEvents = true;
	}
	public bool CloseRequested { get { return wasSheetConflictFormClosedAuto; } set { wasSheetConflictFormClosedAuto = value; } }
	private void cancelButton_Click(object sender, EventArgs e) {
		CloseRequested = true;
		Close();
	}
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	private void InitializeComponent() {
		ComponentResourceManager resources = new ComponentResourceManager(typeof(WatchedFileForm));
		confirmationMessageLabel = new Label();
		cancelButton = new Button();
		SuspendLayout();
		// 
		// confirmationMessageLabel
		// 
		confirmationMessageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		confirmationMessageLabel.Font = new Font(StringTable.tne(2913), 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		confirmationMessageLabel.Location = new Point(-3, 31);
		confirmationMessageLabel.Name = StringTable.tne(4778);
		confirmationMessageLabel.Size = new Size(449, 23);
		confirmationMessageLabel.TabIndex = 0;
		confirmationMessageLabel.Text = StringTable.tne(82149);
		confirmationMessageLabel.TextAlign = ContentAlignment.TopCenter;
		// 
		// cancelButton
		// 
		cancelButton.Location = new Point(171, 71);
		cancelButton.Name = StringTable.tne(82203);
		cancelButton.Size = new Size(94, 23);
		cancelButton.TabIndex = 1;
		cancelButton.Text = StringTable.tne(82217);
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += cancelButton_Click;
		// 
		// WatchedFileForm
		// 
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(445, 119);
		Controls.Add(cancelButton);
		Controls.Add(confirmationMessageLabel);
		Icon = ((Icon)(resources.GetObject(StringTable.tne(8944))));
		MaximizeBox = false;
		MinimizeBox = false;
		Name = StringTable.tne(82234);
		Text = StringTable.tne(8876);
		ResumeLayout(false);
	}
	private void fileWatcher_Deleted(object sender, FileSystemEventArgs e) {
		// Deleted is raised on a worker thread, and WinForms controls must be closed on the thread
		// that created them.
		this.UIContext.Post(CloseOnUIThread, null);
	}
	private void CloseOnUIThread(object state) {
		// The posted callback can run after the form was already closed by Cancel and disposed.
		if (!IsDisposed) {
			Close();
		}
	}
}
