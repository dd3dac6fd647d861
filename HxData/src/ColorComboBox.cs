/*
 * An owner-drawn, drop-down-only combo box that lists a palette of colors, each drawn as a swatch
 * beside its name. Choosing a PaletteKind builds a ColorPalette, and assigning ColorList refills
 * Items with each color's Name, so item index and palette index match. Selection reads and writes
 * go through that shared index, while drawing turns each item string back into a Color with
 * Color.FromName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Linq;

public class ColorComboBox : ComboBox
{
    const int ColorBoxLeft = 4;
    const int ColorBoxMargin = 2;
    const int ColorBoxWidth = 40;
    const int ColorBoxSpacing = 10;
    const int TextLeft = 54;

    IColorPalette colorList;


    PaletteKind palette;



    public ColorComboBox()
    {
        
        // OwnerDrawFixed makes the control call OnDrawItem for every item.
        this.DrawMode = DrawMode.OwnerDrawFixed;

        // The palette field is still at its default here, so the first list comes from the default
        // PaletteKind.
        this.ColorList = new ColorPalette(palette);


        this.DropDownStyle = ComboBoxStyle.DropDownList;

    }


    [Browsable(true)]
    public PaletteKind Palette
    {

        set
        {
            // Assigning the same kind again keeps the current items and selection.
            if (palette != value)
            {

                palette = value;
                ColorList = new ColorPalette(palette);
            }

        }

        get { return palette; }
    }

    public IColorPalette ColorList
    {
        get { return colorList; }
        set
        {
            if (colorList != value)
            {

                // A null assignment is ignored and the old list stays.
                if (value != null)
                {
                    colorList = value;
                    this.Items.Clear();


                    foreach (Color t in value)
                    {
                        this.Items.Add(t.Name);
                    }
                    Refresh();

                }
            }
        }
    }

    public string SelectedColorName
    {
        set
        {

            int c = ColorList.FindIndex(value);
            // A name that FindIndex does not find leaves the selection unchanged.
            if (c >= 0) this.SelectedIndex = c;

        }
        get { return this.SelectedIndex >= 0 ? ColorList[this.SelectedIndex].Name : null; }
    }

    public System.Drawing.Color GetSelectedColor()
    {
        if (this.SelectedIndex >= 0 && this.SelectedIndex < colorList.Count)
        {
            return colorList[this.SelectedIndex];
        }
        return Color.Empty;
    }
    public void SetSelectedColor(Color a)
    {
        // Color.Name of an unnamed ARGB color is its hex value, which normally matches no item, so
        // the selection stays unchanged.
        SelectedColorName = a.Name;
    }




    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        Graphics g = e.Graphics;
        Color temp = Color.Empty;
        int x = 4;


        // The background is only drawn when the state is exactly Selected or None, not when flags
        // are combined.
        if (e.State == DrawItemState.Selected || e.State == DrawItemState.None)
        {
            e.DrawBackground();
        }

        // An index of -1 means no item is being drawn, so the box shows the selected color, or
        // BackColor when nothing is selected.
        if (e.Index == -1)
        {
            if (this.SelectedIndex < 0)
                temp = this.BackColor;
            else
                temp = Color.FromName(SelectedColorName);
        }
        else
        {
            temp = System.Drawing.Color.FromName((string)Items[e.Index]);
        }

        // The swatch starts 4 px from the left, is 40 px wide and is inset 2 px at top and bottom;
        // an ItemHeight of 16 gives a 12 px tall box.
        Rectangle rx = new Rectangle(x, e.Bounds.Top + 2, 40, ItemHeight - 4);

        g.FillRectangle(new SolidBrush(temp), rx);
        g.DrawRectangle(Pens.Black, rx);

        Rectangle rt;
        {

            // The text starts at 54, which is 10 px past the swatch's right edge (4 + 40).
            rt = new Rectangle(54, e.Bounds.Top, e.Bounds.Width - 54, ItemHeight);
        }

        g.DrawString(temp.Name, e.Font, new SolidBrush(this.ForeColor), rt);



        base.OnDrawItem(e);

    }

    /// <summary>
    /// Any other style is switched straight back, and base is not called, so DropDownStyleChanged
    /// handlers are not notified.
    /// </summary>
    protected override void OnDropDownStyleChanged(EventArgs e)
    {
        if (DropDownStyle != ComboBoxStyle.DropDownList)
        {

            DropDownStyle = ComboBoxStyle.DropDownList;
        }

    }



}
