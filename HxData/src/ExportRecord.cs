/*
 * Holds one exported entry as a name, category, source and weight that callers set freely. Nothing
 * is validated, so unset strings stay null and the weight stays 0.
 */
using Microsoft.VisualBasic;

public class ExportRecord
{
    private string _name;
    private string _category;
    private string _source;
    private double _weight;

    /// <summary>
    /// Runs once, before the first instance is created, so callers never register the resolver
    /// themselves.
    /// </summary>
    static ExportRecord()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public ExportRecord()
    {
    }

    public string Name
    {
        get
        {
            return this._name;
        }
        set
        {
            this._name = value;
        }
    }

    public string Category
    {
        get
        {
            return this._category;
        }
        set
        {
            this._category = value;
        }
    }

    public string Source
    {
        get
        {
            return this._source;
        }
        set
        {
            this._source = value;
        }
    }

    public double Weight
    {
        get
        {
            return this._weight;
        }
        set
        {
            this._weight = value;
        }
    }
}
