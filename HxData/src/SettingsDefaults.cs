/*
 * Plain settings holder in which each of the six properties reads and writes its own private field
 * with no checks. The constructor starts the three strings empty and the three Dimensions at zero
 * sixteenths, so reads return non-null values until a caller assigns null. Fields are named
 * differently from their properties: length backs PageTitle, hD backs PageSubtitle, wD backs
 * PageFooter, and aDim, bDim and cDim back BoltSpacing, PlateWidth and PlateHeight.
 */
using HxData.Model;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;

public class SettingsDefaults : ComponentBase2
{

    private string length;
    private string hD;
    private string wD;
    private Dimension aDim;
    private Dimension bDim;
    private Dimension cDim;
    public SettingsDefaults()
    {
        length = "";
        hD = "";
        wD = "";
        aDim = new Dimension(0,DimensionUnit.Sixteenths);
        bDim = new Dimension(0, DimensionUnit.Sixteenths);
        cDim = new Dimension(0, DimensionUnit.Sixteenths);
    }
    public string PageTitle
    {
        get { return length; }
        set { length = value; }
    }
    public string PageSubtitle
    {
        get { return hD; }
        set { hD = value; }
    }
    public string PageFooter
    {
        get { return wD; }
        set { wD = value; }
    }
    public Dimension BoltSpacing
    {
        get { return aDim; }
        set { aDim = value; }
    }
    public Dimension PlateWidth
    {
        get { return bDim; }
        set { bDim = value; }
    }
    public Dimension PlateHeight
    {
        get { return cDim; }
        set { cDim = value; }
    }
}
