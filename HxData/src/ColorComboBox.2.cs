/*
 * Shows a drop-down list of colors, each item drawn as a swatch followed by its name, and
 * KnownColorPalette supplies those colors as a run of consecutive KnownColor values. Setting Kind
 * builds a new KnownColorPalette, and setting Palette refills the items with each color's name.
 * Drawing rebuilds each swatch color from its item name. Selection reads and writes through
 * palette indices, which line up one to one with item indices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;


public class ColorComboBox : ComboBox
{
    private const int SwatchLeft = 4;
    private const int SwatchMargin = 2;
    private const int SwatchWidth = 40;
    private const int SwatchSpacing = 10;
    private const int TextLeft = 54;
    /// <summary>
    /// kind starts at the enum's default value, and the constructor uses that to build the initial
    /// palette.
    /// </summary>
    IColorPalette palette; PaletteKind kind;
    public ColorComboBox()
    {
        // Owner-draw fixed means OnDrawItem paints every item at ItemHeight.
        DrawMode = DrawMode.OwnerDrawFixed;
        DropDownStyle = ComboBoxStyle.DropDownList;
        Palette = new KnownColorPalette(kind);
    }
    [Browsable(true)]
    public PaletteKind Kind
    {
        get { return kind; }
        set
        {
            PaletteKind valor = kind;
            // Only a real change rebuilds the palette, so assigning the current kind keeps the
            // items and the selection.
            if (valor != value)
            {
                kind = value;
                Palette = new KnownColorPalette(kind);
            }
        }
    }
    public IColorPalette Palette
    {
        get
        {
            return palette;
        }
        set
        {
            // A null or identical palette is ignored. Otherwise the item list is cleared and
            // rebuilt, which also drops the current selection.
            if (palette != value && value != null)
            {
                palette = value;

                Items.Clear();
                foreach (Color c in value)
                    Items.Add(c.Name);

                Refresh();
            }
        }
    }
    public string SelectedColorName
    {
        // Depends on item i matching palette entry i, as the Palette setter builds them.
        get { return SelectedIndex >= 0 ? Palette[SelectedIndex].Name : null; }
        set
        {
            // An unknown name gives -1 and leaves the selection as it was.
            int index = Palette.IndexOfName(value);
            if (index >= 0)
                SelectedIndex = index;
        }
    }
    public Color SelectedColor()
    {
        // With SelectedIndex -1 the loop body never runs, so nothing selected yields Color.Empty.
        for (int i = SelectedIndex; i > -1; i--)
            if (SelectedIndex < palette.Count)
                return palette[SelectedIndex];
        return Color.Empty;
    }
    public void SelectedColor(Color a)
    {
        SelectedColorName = a.Name;
    }
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        Graphics g = e.Graphics;
        Color c = Color.Empty;
        int w = 4;
        if (e.State == DrawItemState.Selected || (e.State & DrawItemState.ComboBoxEdit) == 0)
                e.DrawBackground();

        // Index -1 has no item of its own, so it shows the selected color, or the control's
        // BackColor when nothing is selected.
        if (e.Index == -1)
            c = this.SelectedIndex < 0 ? this.BackColor : Color.FromName(SelectedColorName);
        else
            c = Color.FromName((string)Items[e.Index]);

        // The swatch is 40 px wide at x=4, inset 2 px top and bottom; with ItemHeight 16 it is 12
        // px tall. The text starts at x=54, 10 px past the swatch.
        Rectangle r = new Rectangle(w, e.Bounds.Top + 2, SwatchWidth, ItemHeight - 4);
        g.FillRectangle(new SolidBrush(c), r);
        g.DrawRectangle(Pens.Black, r);

        Rectangle l = new Rectangle(54, e.Bounds.Top, e.Bounds.Width - 54, ItemHeight);
        g.DrawString(c.Name, e.Font, new SolidBrush(this.ForeColor), l);

        base.OnDrawItem(e);
    }
    protected override void OnDropDownStyleChanged(EventArgs e)
    {
        // Any other style is switched straight back, so the list never becomes editable.
        if (DropDownStyle != ComboBoxStyle.DropDownList)
            DropDownStyle = ComboBoxStyle.DropDownList;
    }
}
public class KnownColorPalette : IEnumerable, IEnumerable<Color>, IColorPalette
{
    protected readonly int ColorCount;
    protected readonly int StartIndex;
    protected readonly int EndIndex;
    public KnownColorPalette(PaletteKind a)
    {
        switch (a)
        {
            // EndIndex is exclusive: Web gives StartIndex 28 and EndIndex 168, covering KnownColor
            // values 28 through 167.
            case PaletteKind.All: ColorCount = 167; StartIndex = 1; break;
            case PaletteKind.System: ColorCount = 27; StartIndex = 1; break;
            case PaletteKind.Web: ColorCount = 140; StartIndex = 28; break;
        }
        EndIndex = StartIndex + ColorCount;
    }
    public int Count
    {
        get { return ColorCount; }
    }
    public Color this[int i]
    {
        get
        {
            if (i < 0 || i >= Count)
                throw new ArgumentOutOfRangeException();
            // Palette index i maps to KnownColor value i + StartIndex, so index 0 of the Web kind
            // is value 28.
            return Color.FromKnownColor((KnownColor)(i + StartIndex));
        }
    }
    public Color this[string s]
    {
        get
        {
            // Only an empty name is rejected. Any other name goes to Color.FromName without
            // checking that it belongs to this palette.
            if (s.Length == 0)
                throw new ArgumentNullException();
            return Color.FromName(s);
        }
    }
    public int IndexOfName(string a)
    {
        // Linear, case-sensitive scan over the range; a match is shifted back to a zero-based
        // palette index, and no match gives -1.
        for (int i = StartIndex; i < EndIndex; i++)
        {
            Color c = Color.FromKnownColor((KnownColor)i);
            if (c.Name.Equals(a))
                return i - StartIndex;
        }
        return -1;
    }
    public IEnumerator<Color> GetEnumerator()
    {
        return new ColorEnumerator(this);
    }
    IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return new ColorEnumerator(this);
    }


    private sealed class ColorEnumerator : IEnumerator, System.Collections.Generic.IEnumerator<Color>
    {
        /// <summary>
        /// Starts before the first entry, so MoveNext must be called before Current.
        /// </summary>
        int position = -1;
        private IColorPalette palette;
        public ColorEnumerator(IColorPalette a)
        {
            palette = a;
        }
        public Color Current
        {
            get
            {
                if (position < 0 || position > palette.Count)
                    throw new InvalidOperationException();
                return palette[position];
            }
        }
        public void Dispose()
        {
        }
        object IEnumerator.Current
        {
            get { return Current; }
        }
        public bool MoveNext()
        {
            return ++position < palette.Count;
        }
        public void Reset()
        {
            position = -1;
        }
    }
}
