/*
 * Holds an optional heading and up to five label–value pairs, and turns them into display lines.
 * The heading comes first when set, then one formatted line for each value that is not empty, in
 * first-to-fifth order.
 */
using System.Collections.Generic;

public class SummaryFields
{
    /// <summary>
    /// Labels pair with values by position; a label is shown only alongside its value, so a label
    /// whose value is empty never appears.
    /// </summary>
    private string firstLabel;
    private string secondLabel;
    private string thirdLabel;
    private string fourthLabel;
    private string fifthLabel;
    private string heading;
    private string firstValue;
    private string secondValue;
    private string thirdValue;
    private string fourthValue;
    private string fifthValue;

    public SummaryFields()
    {
    }

    public string FirstLabel
    {
        get
        {
            return this.firstLabel;
        }
        set
        {
            this.firstLabel = value;
        }
    }

    public string SecondLabel
    {
        get
        {
            return this.secondLabel;
        }
        set
        {
            this.secondLabel = value;
        }
    }

    public string ThirdLabel
    {
        get
        {
            return this.thirdLabel;
        }
        set
        {
            this.thirdLabel = value;
        }
    }

    public string FourthLabel
    {
        get
        {
            return this.fourthLabel;
        }
        set
        {
            this.fourthLabel = value;
        }
    }

    public string FifthLabel
    {
        get
        {
            return this.fifthLabel;
        }
        set
        {
            this.fifthLabel = value;
        }
    }

    public string Heading
    {
        get
        {
            return this.heading;
        }
        set
        {
            this.heading = value;
        }
    }

    public string FirstValue
    {
        get
        {
            return this.firstValue;
        }
        set
        {
            this.firstValue = value;
        }
    }

    public string SecondValue
    {
        get
        {
            return this.secondValue;
        }
        set
        {
            this.secondValue = value;
        }
    }

    public string ThirdValue
    {
        get
        {
            return this.thirdValue;
        }
        set
        {
            this.thirdValue = value;
        }
    }

    public string FourthValue
    {
        get
        {
            return this.fourthValue;
        }
        set
        {
            this.fourthValue = value;
        }
    }

    public string FifthValue
    {
        get
        {
            return this.fifthValue;
        }
        set
        {
            this.fifthValue = value;
        }
    }

    /// <summary>
    /// Builds the lines in a fixed order and returns an empty array when the heading and all five
    /// values are null or empty. A skipped pair leaves no blank line, so later pairs move up; e.g.
    /// with only the heading and the third value set, the result has two lines.
    /// </summary>
    public string[] BuildDisplayLines()
    {
        // One string-table format serves every pair, with the label as argument 0 and the value as
        // argument 1.
        string item = StringTable.GetText2(46937);
        List<string> list = new List<string>();

        // Null and empty headings are both skipped, so callers can leave it unset without getting
        // a blank first line.
        if (!string.IsNullOrEmpty(this.Heading))
        {
            list.Add(this.Heading);
        }
        if (!string.IsNullOrEmpty(this.FirstValue))
        {
            // The line depends only on the value being set; a null label with a value still
            // produces a line, which string.Format renders with an empty label.
            list.Add(string.Format(item, this.FirstLabel, this.FirstValue));
        }
        if (!string.IsNullOrEmpty(this.SecondValue))
        {
            list.Add(string.Format(item, this.SecondLabel, this.SecondValue));
        }
        if (!string.IsNullOrEmpty(this.ThirdValue))
        {
            list.Add(string.Format(item, this.ThirdLabel, this.ThirdValue));
        }
        if (!string.IsNullOrEmpty(this.FourthValue))
        {
            list.Add(string.Format(item, this.FourthLabel, this.FourthValue));
        }
        if (!string.IsNullOrEmpty(this.FifthValue))
        {
            list.Add(string.Format(item, this.FifthLabel, this.FifthValue));
        }

        return list.ToArray();
    }
}
