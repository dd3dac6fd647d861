using HxData.Model;

public class NumberFormatter {

    public NumberFormatter() {
    }

    public static ProductionLocations ProductionLocation { get; set; }

    public static bool UseLegacyFormat { get; set; }

    /// <summary>
    /// Rewrites only at Vanersborg with UseLegacyFormat on, in place; entry 0 is kept. "1,234.5"
    /// becomes "1 234,5".
    /// </summary>
    public static string[] NormalizeNumbers( string[] list ) {
        if ( ProductionLocation != ProductionLocations.Vanersborg ) return list;
        if ( !UseLegacyFormat ) return list;
        int i = 1;
        while ( i < list.Length ) {
            list[i] = list[i].Replace( ',', ' ' );
            list[i] = list[i].Replace( '.', ',' );
            i++;
        }
        return list;
    }

    public static string NormalizeNumbers( string a ) {
        // Om vi är i Vby då fortsätter vi kolla...
        if ( ProductionLocation != ProductionLocations.Vanersborg ) return a;
        // Om vi inte satt att vi ska byta... då översätts inte texten...
        if ( !UseLegacyFormat ) return a;
        // Commas become spaces first, so the new decimal commas survive.
        a = a.Replace( ',', ' ' );
        a = a.Replace( '.', ',' );
        return a;
    }
}
