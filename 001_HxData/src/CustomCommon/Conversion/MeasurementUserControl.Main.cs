namespace CustomCommon.Conversion
{
    public partial class MeasurementUserControl
    {
        /// <summary>
        /// Whether the unit drop-downs take the Tab key; the main window sets it from the settings
        /// at start, before any input control is made.
        /// </summary>
        public static bool TabStopComboBox { get; set; }

        protected override void OnCreateControl()
        {
            unitBox.TabStop = TabStopComboBox;
            base.OnCreateControl();
        }
    }
}
