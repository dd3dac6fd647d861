/*
 * Declares plain data holders for session progress, display flags, text runs, layout spans, sizes,
 * per-record options and X/Y offsets; apart from TextRun's copy method they carry no behavior.
 */
using System;
using Sequencing;

public class SessionState2
{
    public int Step;
    public bool Running;
    public SessionState2()
    {
        Step = 0;
        Running = false;
    }
}
public class FeatureFlags
{
    public bool IsEnabled;
    public bool IsHighlighted;
    public bool IsCollapsed;
}
public class TextRun
{
    public char OpenSymbol;
    public char CloseSymbol;
    public short Weight;
    public string Text;
    public bool[] Flags = new bool[4];
    public short Offset;
    public char Symbol;
    public TextRun Clone()
    {
        // MemberwiseClone copies fields shallowly, so the Flags array is cloned next to keep the
        // copy's flags independent of the original's.
        TextRun textRun = (TextRun)this.MemberwiseClone();
        textRun.Flags = (bool[])this.Flags.Clone();
        return textRun;
    }
}
public struct LayoutInfo
{
    public bool IsValid;
    public int Start;
    public int Length;
    public char FirstChar;
    public char LastChar;
}
public struct Size2
{
    public int Width;
    public int Height;
}
public class RecordOptions
{
    public int Index;
    public char Code;
    public FlagSet Route = new FlagSet();
    public bool IsEmpty;
    public string Name;
    public bool IsSkipped;
    public bool IsHidden;
    public RecordOptions()
    {
        this.Index = 0;
        // 'Z' is the same character CodeTables.GetSymbol returns for an unknown table selector.
        this.Code = 'Z';
        this.IsSkipped = false;
        this.IsHidden = false;
        this.IsEmpty = false;
        this.Name = string.Empty;
    }
}
public class Offsets
{
    public int X;
    public int Y;
    public Offsets()
    {
        X = 0;
        this.Y = 0;
    }
}
