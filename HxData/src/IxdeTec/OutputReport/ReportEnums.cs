namespace IxdeTec.OutputReport
{
    /// <summary>
    /// Sizing Summary Report Header and Footer Styles
    /// </summary>
    public enum HeaderFooterStyle
    {
        /// <summary>
        /// Members take implicit values from their position, starting with Ralriro = 0, so NoLogo
        /// is 27. Inserting or reordering names shifts every later number.
        /// </summary>
        Ralriro,
        Torlafen,
        Cybera,
        Gartatix,
        Dorrevia,
        Dorterel,
        Magnum,
        Cylevo,
        Bravevan,
        Bridania,
        CylaTo,
        Ellelin,
        Solvotro,
        CalnoLia,
        DrateRio,
        Ralverix,
        Vellevo,
        Ixnotor,
        BranoFen,
        Obdavan,
        Melranex,
        Elravo,
        LorleNia,
        RalnoNix,
        Evvavel,
        DRANOTRA,
        Consutant,
        /// <summary>
        /// No logo
        /// </summary>
        NoLogo,
        Reflex,
        Evrenia,
        Fortes,
        Quademex,
        Thema,
        PriteBex,
        Caterpillar,
        Renvovan,
        // The styles the report writers and main windows name beside these, numbered after them so
        // stored numbers keep their style. Alfa is the style forced for one user prefix, which the
        // other version of the reports forces as Torlafen.
        Unset,
        Internal,
        Logo,
        ETech,
        Alfa = Torlafen
    }

    /// <summary>
    /// Report Page Size.
    /// </summary>
    public enum OutputReportPageSize
    {
        /// <summary>
        /// US Letter: 8.5x11.0 inches.
        /// </summary>
        Letter = 0,
        /// <summary>
        /// ISO A4: 210 mmx297 mm.
        /// </summary>
        A4 = 1
    }

    /// <summary>
    /// US is implicitly 0, so an unset field reads as US.
    /// </summary>
    public enum OutputUnitSystem
    {
        US,
        SI,
        Custom,
        AsIs
    }
}
