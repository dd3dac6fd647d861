/*
 * Defines small private record types nested in CalculatorForm that group channel, segment,
 * routing, calculation-input and output settings as public fields. Each constructor sets every
 * field it assigns to a neutral default: empty strings, a space for characters, zero for numbers,
 * false for flags and None for channel types. ChannelRecord and SegmentWindow also have a method
 * that restores those defaults on an existing instance, so one object can be reused. SwitchState
 * is a two-value on/off enumeration.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Media;

public partial class CalculatorForm : global::System.Windows.Forms.Form
{
    private sealed partial class ChannelRecord
    {
        /// <summary>
        /// Holds four flags, one per slot 0 to 3. Every loop over it stops at an inclusive bound of
        /// 3, so changing the array size means changing the constructor and Reset too.
        /// </summary>
        public bool[] Muted = new bool[4];

        /// <summary>
        /// The attribute makes the debugger step over this constructor instead of stopping in it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public ChannelRecord() : base()
        {
            this.Label = "";
            this.Channel = global::Sequencing.ChannelType.None;
            this.Separator = ' ';
            this.FirstChannel = "";
            this.SecondChannel = "";
            for (int index = 0; index <= 3; index++)
            {
                this.Muted[index] = false;
            }
        }

        /// <summary>
        /// Sets the same defaults as the constructor. Muted keeps the same array instance and only
        /// its elements are cleared, so any code holding that array sees the cleared values.
        /// </summary>
        public void Reset()
        {
            this.Label = "";
            this.Channel = global::Sequencing.ChannelType.None;
            this.Separator = ' ';
            this.FirstChannel = "";
            this.SecondChannel = "";
            for (int index = 0; index <= 3; index++)
            {
                this.Muted[index] = false;
            }
        }
    }

    private sealed class SegmentWindow
    {
        public int Head;

        public int Index;

        /// <summary>
        /// Names, Flags and Labels are filled side by side for positions 0 to 3 by the constructor
        /// and Clear, so all three must stay four long.
        /// </summary>
        public string[] Names = new string[4];

        public char[] Flags = new char[4];

        public string[] Labels = new string[4];

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public SegmentWindow() : base()
        {
            this.Head = 0;
            this.Index = 0;
            for (int index = 0; index <= 3; index++)
            {
                this.Names[index] = "";
                this.Flags[index] = ' ';
                this.Labels[index] = "";
            }
        }

        /// <summary>
        /// Resets Head and Index to zero and blanks the three arrays without allocating new ones.
        /// </summary>
        public void Clear()
        {
            this.Head = 0;
            this.Index = 0;
            for (int index = 0; index <= 3; index++)
            {
                this.Names[index] = "";
                this.Flags[index] = ' ';
                this.Labels[index] = "";
            }
        }
    }

    private sealed class RouteEntry
    {
        public int Position;

        public char Symbol;

        public string Name;

        public bool[] Active = new bool[4];

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public RouteEntry() : base()
        {
            this.Position = 0;
            this.Symbol = ' ';
            this.Name = "";
            for (int index = 0; index <= 3; index++)
            {
                this.Active[index] = false;
            }
        }
    }

    private sealed class CalculationInputs
    {
        public global::Sequencing.Model ModelKind;

        public int Level;

        public bool Locked;

        public bool Visible;

        public string Caption;

        public string Description;

        /// <summary>
        /// These two-element arrays are filled for positions 0 and 1 by the constructor loop, so
        /// shrinking any of them would make that loop index out of range.
        /// </summary>
        public int[] Starts = new int[2];

        public int[] Ends = new int[2];

        public int[] Steps = new int[2];

        public int[] Offsets = new int[2];

        public int[] Gains = new int[2];

        public int[] Pans = new int[2];

        public int[] Tempos = new int[2];

        public int[] Delays = new int[2];

        public string[] Names = new string[2];

        public string[] Tags = new string[2];

        public PairList Slots = new PairList();

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public CalculationInputs() : base()
        {
            this.ModelKind = global::Sequencing.Model.GXD;
            this.Level = 0;
            this.Locked = false;
            this.Visible = false;
            this.Caption = "";
            this.Description = "";
            for (int index = 0; index <= 1; index++)
            {
                this.Starts[index] = 0;
                this.Ends[index] = 0;
                this.Steps[index] = 0;
                this.Offsets[index] = 0;
                this.Gains[index] = 0;
                this.Pans[index] = 0;
                this.Tempos[index] = 0;
                this.Delays[index] = 0;
                this.Names[index] = "";
                this.Tags[index] = "";
                // Writes through the Slots indexer at positions 0 and 1, so Slots must already
                // expose both positions here. Its field initializer runs before this constructor
                // body.
                this.Slots[index].Step = 0;
                this.Slots[index].Running = false;
            }
        }
    }

    private sealed class OutputState
    {
        public int Order;

        public string Text;

        public char Marker;

        public global::Sequencing.ChannelType Route;

        public string Alias;

        public string Comment;

        /// <summary>
        /// Solo, Mute and Record each hold one flag per slot 0 to 3, and all start false.
        /// </summary>
        public bool[] Solo = new bool[4];

        public bool[] Mute = new bool[4];

        public bool[] Record = new bool[4];

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public OutputState() : base()
        {
            this.Order = 0;
            this.Text = "";
            this.Marker = ' ';
            this.Route = global::Sequencing.ChannelType.None;
            this.Alias = "";
            this.Comment = "";
            for (int index = 0; index <= 3; index++)
            {
                this.Solo[index] = false;
                this.Mute[index] = false;
                this.Record[index] = false;
            }
        }
    }

    /// <summary>
    /// The explicit values 0 and 1 let Off and On cast to and from those integers.
    /// </summary>
    private enum SwitchState
    {
        Off = 0,

        On = 1
    }

}
