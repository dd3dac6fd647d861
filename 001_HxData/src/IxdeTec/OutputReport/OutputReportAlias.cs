// Files outside the IxdeTec namespace name the report enums as OutputReport.X (UnitSystemHolder):
// this alias gives them that name.
global using OutputReport = IxdeTec.OutputReport;
