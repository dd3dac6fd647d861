/*
 * Sets the UI culture from the first line of the culture file, creating that file with the English
 * default on first run, then runs the channel editor form.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

static class Program {
	[STAThread]
	static void Main() {
		AppFlags.Enabled = false;

		string Culture = "";
		if (File.Exists(Files.CultureFile)) {
			using (var reader = new StreamReader(Files.CultureFile)) {
				Culture = reader.ReadLine();
			}
		} else {
			Culture = SEQ_GUI.Properties.Resources.English;

			using (var file = new StreamWriter(Files.CultureFile)) {
				file.WriteLine(Culture);
			}
		}

		Thread.CurrentThread.CurrentUICulture = new CultureInfo(Culture, false);

		Application.Run(new ChannelEditorForm());
		// Runs only after the main form closes and Application.Run returns.
		SEQ_GUI.Properties.Settings.Instance.Save();
	}
}
