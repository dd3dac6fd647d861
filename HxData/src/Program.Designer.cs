using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

internal static class Program
{
	[STAThread]
	private static void Main()
	{
		AppSettings.StartupFlag = false;
		string text = "";
		if (File.Exists(StringTable.GetText2(99654)))
		{
			using (StreamReader streamReader = new StreamReader(StringTable.GetText2(99654)))
			{
				text = streamReader.ReadLine();
			}
		}
		else
		{
			text = StringTable.GetText2(1116);
			StreamWriter streamWriter = new StreamWriter(StringTable.GetText2(99654));
			streamWriter.WriteLine(text);
			streamWriter.Close();
		}
		Thread.CurrentThread.CurrentUICulture = new CultureInfo(text, false);
		Application.Run(new CalculatorForm());
		SEQ_GUI.Properties.Settings.Default.Save();
	}
}
