/// <summary>
/// Exposes a contiguous run of System.Drawing.KnownColor values as an indexed, enumerable palette.
/// The constructor picks a start value (offset) and a length (count) for each PaletteKind. Each
/// indexed lookup maps a zero-based palette index i to the known color whose value is i + offset,
/// and FindIndex maps a name back to that index. The nested enumerator walks indexes 0 to Count-1
/// through the IColorPalette indexer.
/// </summary>
public class ColorPalette : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<System.Drawing.Color>, IColorPalette
{
    protected readonly int count;
    protected readonly int offset;
    protected readonly int total;
    /// <summary>
    /// If kind matches no case, count and offset stay 0, so the palette is empty and FindIndex
    /// returns -1.
    /// </summary>
    public ColorPalette(PaletteKind kind)
    {
        switch (kind)
        {
            case PaletteKind.All:
                this.count = 167;
                this.offset = 1;
                break;
            case PaletteKind.SystemColors:
                this.count = 27;
                this.offset = 1;
                break;
            case PaletteKind.WebColors:
                this.count = 140;
                this.offset = 28;
                break;
        }
        // total is one past the last known-color value in range; for WebColors it is 28 + 140 =
        // 168, so values 28 through 167 are covered.
        this.total = this.offset + this.count;
        return;
    }
    public int Count2
    {
        get
        {
            return this.count;
        }
    }
    int IColorPalette.Count
    {
        get
        {
            return this.Count2;
        }
    }
    public System.Drawing.Color this[int i]
    {
        get
        {
            // Only indexes 0 to Count-1 are accepted; the index is shifted by offset before the
            // cast, so with offset 28, i = 0 gives known color 28.
            if (i < 0 || i >= this.Count2)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            return System.Drawing.Color.FromKnownColor((System.Drawing.KnownColor)(i + this.offset));
        }
    }
    public System.Drawing.Color this[string s]
    {
        get
        {
            if (s.Length == 0)
            {
                throw new System.ArgumentNullException();
            }
            // A name lookup goes straight to Color.FromName and is not limited to this palette's
            // range.
            return System.Drawing.Color.FromName(s);
        }
    }
    public int FindIndex(string name)
    {
        for (int index = this.offset; index < this.total; index++)
        {
            System.Drawing.Color color = System.Drawing.Color.FromKnownColor((System.Drawing.KnownColor)index);
            // The comparison is exact and case-sensitive; a match is turned back into a palette
            // index, so value 30 with offset 28 returns 2.
            if (color.Name.Equals(name))
            {
                return index - this.offset;
            }
        }
        return -1;
    }
    public System.Collections.Generic.IEnumerator<System.Drawing.Color> GetEnumerator()
    {
        return new ColorPalette.ColorEnumerator(this);
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return new ColorPalette.ColorEnumerator(this);
    }
    private sealed class ColorEnumerator : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<System.Drawing.Color>, System.IDisposable
    {
        private int position;
        private IColorPalette palette;
        public ColorEnumerator(IColorPalette palette)
        {
            this.palette = palette;
            this.position = -1;
            return;
        }
        public System.Drawing.Color Current
        {
            get
            {
                // position starts at -1, so reading Current before the first MoveNext throws.
                if (this.position < 0 || this.position > this.palette.Count)
                {
                    throw new System.InvalidOperationException();
                }
                return this.palette[this.position];
            }
        }
        public void Dispose()
        {
            return;
        }
        object System.Collections.IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }
        public bool MoveNext()
        {
            this.position++;
            // Returns false once position reaches Count, which ends enumeration; Reset sets
            // position back to -1 so MoveNext starts again at 0.
            return this.position < this.palette.Count;
        }
        public void Reset()
        {
            this.position = -1;
            return;
        }
    }
}
