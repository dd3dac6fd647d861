namespace SEQ_GUI
{
    /// <summary>
    /// The exchanger models the sequencing tool offers: the two-letter series of a Sequencing.Model
    /// and the model number padded to three digits (ModelExtensions builds them so). The numbers
    /// are those of the program's model list (NozzleCode).
    /// </summary>
    public enum HxModels
    {
        GC008, GC009, GC010, GC012, GC016, GC019, GC026, GC030, GC044, GC051,
        GC052, GC054, GC060, GF030, GF057, GF080, GF097, GF145, GF187, GF205,
        GL008, GL009, GL013, GL085, GL145, GL152, GL205, GL218, GL230, GL240,
        GL265, GL284, GL325, GL330, GL340, GL430, GL440, GT206, GT210, GT215,
        GT410, GT420, GT430, GX007, GX012, GX018, GX026, GX037, GX042, GX051,
        GX060, GX064, GX085, GX091, GX100, GX118, GX140, GX145, GX180, GX205,
        GX265, GX325, UM005, UM010, UM060, UM200, UM400, UX005, UX010, UX060,
        UX100, UX110, UX130, UX200, UX400, UX800, UX960
    }
}
