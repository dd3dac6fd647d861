/*
 * Handles part of the model selection form: handlers that clamp the process pressure while model
 * filtering is on, show or hide that filter, reset or apply measurement inputs, and fetch a report
 * from a web service. Report requests are lists of strings that are XML-serialized, passed through
 * LicenseText.DecodeText, UTF-8 encoded and Base64 encoded, then posted with
 * WebClient.UploadString. Each reply goes through LicenseText.ResolveValue and Base64 decoding.
 * The retry path makes two such round trips: the first learns the report name from SequenceNumber,
 * and a database check runs before the second. Downloaded bytes are saved under the local user
 * application data folder through GetReportPath and opened with Process.Start.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using CustomCommon.Conversion;
using Measurements;

public partial class ModelSelectionForm: CustomForms.PersistStateForm, IModelSelectionView {
    /// <summary>
    /// While model filtering is checked, the pressure snaps to one of two values. Anything at or
    /// below 100 psig becomes 100 and anything above becomes 150, so 80 psig gives 100 and 120 psig
    /// gives 150. When the box is unchecked, the value is left alone.
    /// </summary>
    private void ClampPressure(object sender, EventArgs e) {
        if (!filterByModelCheckBox.Checked) {
            return;
        }
        if (ProcessPressureControl.SelectedPressure <= new Pressure(PressureType.PoundPerSquareInchGauge, 100d)) {
            ProcessPressureControl.SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 100d);
            return;
        }
        ProcessPressureControl.SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 150d);
    }
    /// <summary>
    /// The filter checkbox shows only for the first production location and the first two entries
    /// of ItemSelectorOne, and only outside batch and calculated modes. If any one of these fails,
    /// it is hidden.
    /// </summary>
    private void UpdateOptionVisibility(object sender, EventArgs e) {
        filterByModelCheckBox.Visible = ProductionLocationCombo.SelectedIndex == 0
            && (ItemSelectorOne.SelectedIndex == 0 || ItemSelectorOne.SelectedIndex == 1)
            && !IsBatchMode
            && !IsCalculated;
    }
    /// <summary>
    /// Runs only when NeedsMeasurementReset approves the control. It then focuses the control and
    /// sets it back to the default color, default font and empty text.
    /// </summary>
    private void ResetFocusedMeasurement(object sender, EventArgs e) {
        MeasurementUserControl control = sender as MeasurementUserControl;
        if (!NeedsMeasurementReset(control)) {
            return;
        }
        control.Focus();
        control.ForeColor = Control.DefaultForeColor;
        control.Font = Control.DefaultFont;
        control.Text = string.Empty;
    }
    /// <summary>
    /// Does the same reset as ResetFocusedMeasurement, step for step.
    /// </summary>
    private void ResetFocusedMeasurementValue(object sender, EventArgs e) {
        MeasurementUserControl control = sender as MeasurementUserControl;
        if (!NeedsMeasurementReset(control)) {
            return;
        }
        control.Focus();
        control.ForeColor = Control.DefaultForeColor;
        control.Font = Control.DefaultFont;
        control.Text = string.Empty;
    }
    /// <summary>
    /// Uses the opposite test from the reset handlers: it proceeds only when no reset is needed.
    /// PrepareMeasurement is called on the converter before the computed area is assigned to it.
    /// </summary>
    private void ApplyAreaSelection(object sender, EventArgs e) {
        if (NeedsMeasurementReset(sender as MeasurementUserControl)) {
            return;
        }
        PrepareMeasurement(areaConverter);
        areaConverter.SelectedArea = CalculateArea();
    }
    /// <summary>
    /// Same pattern as ApplyAreaSelection, applied to the length converter and CalculateLength.
    /// </summary>
    private void ApplyLengthSelection(object sender, EventArgs e) {
        if (NeedsMeasurementReset(sender as MeasurementUserControl)) {
            return;
        }
        PrepareMeasurement(lengthConverter);
        lengthConverter.SelectedLength = CalculateLength();
    }
    private void OpenHelpLink(object sender, LinkLabelLinkClickedEventArgs e) {
        ValidationService.ShowDropDown(helpLink);
    }
    /// <summary>
    /// Requests one report by name and opens it. The request holds four strings in this order: two
    /// fixed string-table values, the report name and today's long date. The reply decodes to the
    /// raw file bytes, which are saved as the report name plus a string-table suffix.
    /// </summary>
    private void UploadAndOpenReport(object sender, EventArgs e) {
        RunStoredProcedureCheck(1055514);
        WebClient client = new WebClient();
        string reportName = StringTable.GetString(66247);
        List<string> request = new List<string>();
        request.AddRange(new string[] {
            StringTable.GetString(14275),
            StringTable.GetString(14292),
            reportName,
            DateTime.Now.ToLongDateString()
        });
        XmlSerializer serializer = new XmlSerializer(request.GetType());
        string payload = string.Empty;
        using (StringWriter writer = new StringWriter()) {
            serializer.Serialize(writer, request);
            payload = writer.ToString();
            // The steps run in order: XML, then DecodeText, then UTF-8 bytes, then Base64 text.
            // The Base64 text is what gets posted.
            payload = LicenseText.DecodeText(payload);
            byte[] payloadBytes = Encoding.UTF8.GetBytes(payload);
            payload = Convert.ToBase64String(payloadBytes);
        }
        string fileName = reportName + StringTable.GetString(14380);
        // This UploadString overload takes address, method and data, and returns the response body
        // as a string.
        string response = client.UploadString(StringTable.GetString(18507), StringTable.GetString(14375), payload);
        string content = LicenseText.ResolveValue(response);
        byte[] data = Convert.FromBase64String(content);
        // GetReportPath throws if the name points outside the application data folder, so nothing
        // is written in that case.
        string path = GetReportPath(fileName);
        FileStream stream = File.Create(path);
        stream.Write(data, 0, data.Length);
        stream.Close();
        // Process.Start on a file path opens it with the program associated with its extension.
        Process.Start(path);
        Console.WriteLine(response.Length);
    }
    /// <summary>
    /// Fetches the report tied to SequenceNumber in two requests. The first puts SequenceNumber in
    /// the third slot and gets back the report name as Base64 UTF-8 text. The second is the same
    /// request UploadAndOpenReport sends, using that name.
    /// </summary>
    private void RetryUploadReport(object sender, EventArgs e) {
        WebClient client = new WebClient();
        List<string> request = new List<string>();
        request.AddRange(new string[] {
            StringTable.GetString(14275),
            StringTable.GetString(14292),
            SequenceNumber.ToString(),
            DateTime.Now.ToLongDateString()
        });
        XmlSerializer serializer = new XmlSerializer(request.GetType());
        string payload = string.Empty;
        using (StringWriter writer = new StringWriter()) {
            serializer.Serialize(writer, request);
            payload = writer.ToString();
            payload = LicenseText.DecodeText(payload);
            byte[] payloadBytes = Encoding.UTF8.GetBytes(payload);
            payload = Convert.ToBase64String(payloadBytes);
        }
        string response = client.UploadString(StringTable.GetString(14309), StringTable.GetString(14375), payload);
        string encodedName = LicenseText.ResolveValue(response);
        byte[] nameBytes = Convert.FromBase64String(encodedName);
        // The name is decoded to text here, unlike the file bytes later, because it becomes part
        // of the next request and of the file name.
        string reportName = Encoding.UTF8.GetString(nameBytes);
        WebClient reportClient = new WebClient();
        List<string> reportRequest = new List<string>();
        reportRequest.AddRange(new string[] {
            StringTable.GetString(14275),
            StringTable.GetString(14292),
            reportName,
            DateTime.Now.ToLongDateString()
        });
        XmlSerializer reportSerializer = new XmlSerializer(reportRequest.GetType());
        string reportPayload = string.Empty;
        using (StringWriter writer = new StringWriter()) {
            reportSerializer.Serialize(writer, reportRequest);
            reportPayload = writer.ToString();
            reportPayload = LicenseText.DecodeText(reportPayload);
            byte[] reportBytes = Encoding.UTF8.GetBytes(reportPayload);
            reportPayload = Convert.ToBase64String(reportBytes);
        }
        string fileName = reportName + StringTable.GetString(14380);
        // SequenceNumber sits between two string-table fragments. The download runs only when
        // IsRecordPresent finds a non-null first value. Otherwise the user is told to try later,
        // and nothing is fetched or written.
        string query = StringTable.GetString(66284) + SequenceNumber.ToString() + StringTable.GetString(66364);
        if (!IsRecordPresent(query)) {
            MessageBox.Show(this, "The report is not available yet. Please try again later.");
            return;
        }
        string reportResponse = reportClient.UploadString(StringTable.GetString(18507), StringTable.GetString(14375), reportPayload);
        string content = LicenseText.ResolveValue(reportResponse);
        byte[] data = Convert.FromBase64String(content);
        string path = GetReportPath(fileName);
        FileStream stream = File.Create(path);
        stream.Write(data, 0, data.Length);
        stream.Close();
        Process.Start(path);
    }
    /// <summary>
    /// GetFullPath resolves ".." segments, and Combine returns a rooted fileName unchanged. With
    /// base C:\U\App, "..\r.pdf" becomes C:\U\r.pdf, which fails the prefix test and throws. The
    /// trailing separator keeps a sibling such as C:\U\App2 from matching, and the comparison
    /// ignores case.
    /// </summary>
    private static string GetReportPath(string fileName) {
        string baseFolder = Path.GetFullPath(Application.LocalUserAppDataPath);
        string path = Path.GetFullPath(Path.Combine(baseFolder, fileName));
        string prefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;
        if (!path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) {
            throw new InvalidOperationException("Report file name must refer to a file in the application data folder.");
        }
        return path;
    }
    /// <summary>
    /// Runs the text query on a connection from the string table. It returns true only when a first
    /// row exists and its first column is not NULL; no rows gives false. Only that first row is
    /// read.
    /// </summary>
    public static bool IsRecordPresent(string query) {
        using (SqlConnection connection = new SqlConnection(StringTable.GetString(66396))) {
            connection.Open();
            using (SqlCommand command = new SqlCommand(string.Empty, connection)) {
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                SqlDataReader reader = command.ExecuteReader();
                if (reader.Read()) {
                    return !reader.IsDBNull(0);
                }
            }
            connection.Close();
            return false;
        }
    }
    /// <summary>
    /// Calls a stored procedure named in the string table with id as its single Int input. It reads
    /// the procedure's return value and returns true when that value is 0.
    /// </summary>
    public static bool RunStoredProcedureCheck(int id) {
        using (SqlConnection connection = new SqlConnection(StringTable.GetString(66396))) {
            object result;
            using (SqlCommand command = new SqlCommand(StringTable.GetString(66477), connection)) {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(StringTable.GetString(66516), SqlDbType.Int).Value = id;
                SqlParameter returnValue = command.Parameters.Add(StringTable.GetString(66527), SqlDbType.Int);
                returnValue.Direction = ParameterDirection.ReturnValue;
                connection.Open();
                command.ExecuteNonQuery();
                result = returnValue.Value;
                connection.Close();
            }
            return Convert.ToInt32(result) == 0;
        }
    }
    /// <summary>
    /// When called with disposing true, the component container is disposed first. The base form
    /// then releases its own resources.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && componentContainer != null) {
            componentContainer.Dispose();
        }
        base.Dispose(disposing);
    }
}
