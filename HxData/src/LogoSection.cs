/*
 * Holds a report's logo image and its keyed string options; the options dictionary is created in
 * the constructor and filled through AddOption.
 */
using System.Collections.Generic;
using iTextSharp.text;

public class LogoSection
{
    private Image _logoImage;
    private Dictionary<FieldKey, string[]> _logoOptions;

    public LogoSection()
    {
        LogoOptions = new Dictionary<FieldKey, string[]>();
    }

    public Image LogoImage
    {
        get { return _logoImage; }
        set { _logoImage = value; }
    }

    public Dictionary<FieldKey, string[]> LogoOptions
    {
        get { return _logoOptions; }
        private set { _logoOptions = value; }
    }

    /// <summary>
    /// A repeated key makes Dictionary.Add throw ArgumentException.
    /// </summary>
    public void AddOption(FieldKey key, params string[] values)
    {
        LogoOptions.Add(key, values);
    }
}
