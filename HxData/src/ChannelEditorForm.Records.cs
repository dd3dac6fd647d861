/*
 * Holds plain data records nested in the channel editor form, plus two small matchers that test a
 * ModelIdentifier. The channel records keep four-slot arrays, and InputData keeps two-slot arrays.
 * Each constructor fills every field and slot with an empty string, a space, false, zero or
 * ChannelType.None, so no string element is left null. ChannelConfig and ChannelGroup can also
 * reset an existing instance back to those same values. The matchers keep their criteria in public
 * fields, which callers set before testing.
 */
using System;
using System.Windows.Forms;
using Sequencing;

public partial class ChannelEditorForm : System.Windows.Forms.Form
{

    // classes

    enum Selection
    {
        /// <summary>
        /// The two values are 0 and 1, the same range as the indices of InputData's two-element
        /// arrays.
        /// </summary>
        First = 0,
        Second = 1
    }

    /// <summary>
    /// Gives the identifier's ToString text, which is the same text that NameMatcher compares
    /// against.
    /// </summary>
    private static string Describe(ModelIdentifier a)
    {
        return a.ToString();
    }

    class NameMatcher
    {
        public string[] Names;
        public NameMatcher()
        {
        }

        /// <summary>
        /// Compares only Names[0], using exact, case-sensitive string equality. The constructor
        /// leaves Names unset, so a non-empty array must be assigned first or this lookup fails.
        /// </summary>
        public bool MatchesName(ModelIdentifier a)
        {
            return (a.ToString() == Names[0]);
        }
    }

    class ModelMatcher
    {
        public ChannelEditorForm.NameMatcher NameFilter;
        public SEQ_GUI.HxModels TargetModel;
        public ModelMatcher()
        {
        }

        /// <summary>
        /// Decides on Model alone; NameFilter plays no part in the result.
        /// </summary>
        public bool MatchesModel(ModelIdentifier a)
        {
            return (a.Model == TargetModel);
        }
    }

	class ChannelEntry
	{
        public bool[] Flags = new bool[4];
        public int Index;
        public Sequencing.ChannelType Channel;
        public char Padding;
        public string Label;
        public ChannelEntry()
		{
			this.Index = 0;
            this.Label = "";
            this.Padding = ' ';
            this.Channel = Sequencing.ChannelType.None;
			// Indices 0 through 3 cover the whole four-element Flags array.
			for (int num = 0; num <= 3; num++)
			{
                this.Flags[num] = false;
			}
        }
    }

    class ChannelConfig
	{
        public bool[] Enabled = new bool[4];
        public string Code;
        public Sequencing.ChannelType ChannelKind;
        public char Marker;
        public string Title;
        public string Description;
        public ChannelConfig()
		{
			this.Code = "";
            this.Title = "";
            this.Description = "";
            this.ChannelKind = Sequencing.ChannelType.None;
            this.Marker = ' ';
			for (int num = 0; num <= 3; num++)
			{
                this.Enabled[num] = false;
			}
        }

        /// <summary>
        /// Writes back exactly the constructor's values, so a reset instance matches a new one. The
        /// Enabled array is cleared in place rather than replaced, so any other reference to it
        /// sees the cleared flags.
        /// </summary>
        public void ResetChannel()
		{
			this.Code = "";
            this.Title = "";
            this.Description = "";
            this.ChannelKind = Sequencing.ChannelType.None;
            this.Marker = ' ';
			for (int num = 0; num <= 3; num++)
			{
                this.Enabled[num] = false;
			}
		}
    }

    class ChannelGroup
	{
		public int Position;
		public string[] Labels = new string[4];
		public int Offset;
		public char[] Markers = new char[4];
		public string[] Values = new string[4];
		public ChannelGroup()
		{
			this.Position = 0;
			this.Offset = 0;
			for (int num = 0; num <= 3; num++)
			{
                this.Labels[num] = "";
                this.Markers[num] = ' ';
                this.Values[num] = "";
			}
		}

        /// <summary>
        /// Like the constructor, this sets Position and Offset to zero and blanks all four label,
        /// marker and value slots. It keeps the same array objects.
        /// </summary>
        public void ClearSlots()
        {
            this.Position = 0;
            this.Offset = 0;
            for (int num = 0; num <= 3; num++)
            {
                this.Labels[num] = "";
                this.Markers[num] = ' ';
                this.Values[num] = "";
            }
        }

    }

    class ChannelRecord
    {
		public int Level;
		public bool[] Active = new bool[4];
		public char Tag;
		public string Text;
		public ChannelRecord()
		{
			this.Level = 0;
			this.Tag = ' ';
            this.Text = "";
			for (int num = 0; num <= 3; num++)
			{
                this.Active[num] = false;
			}
		}
	}

    class InputData
    {
        public int[] Starts = new int[2];
        public int[] Ends = new int[2];
        public int[] Lengths = new int[2];
        public int[] Offsets = new int[2];
        public int[] Widths = new int[2];

        public int[] Heights = new int[2];

        public int[] Depths = new int[2];
        public int[] Weights = new int[2];
        public Sequencing.Model ModelKind;
        public int Revision;
        public string[] Names = new string[2];
        public string[] Aliases = new string[2];
        public bool IsLocked;
        public bool IsVisible;
        public string Primary;
        public string Secondary;
        public PairList Options = new PairList();
        public InputData()
		{
			// A new record starts with Model.GXD as its model kind, not a neutral value.
			this.ModelKind = Sequencing.Model.GXD;
			this.Revision = 0;
			this.IsLocked = false;
			this.IsVisible = false;
			this.Primary = "";
			this.Secondary = "";
			for (int num = 0; num <= 1; num++)
			{
                this.Starts[num] = 0;
                this.Ends[num] = 0;
                this.Lengths[num] = 0;
                this.Offsets[num] = 0;
                this.Widths[num] = 0;
                this.Heights[num] = 0;
                this.Depths[num] = 0;
                this.Weights[num] = 0;
                this.Names[num] = "";

                this.Aliases[num] = "";
                // The field initializer creates Options before this constructor body runs. Entries
                // 0 and 1 are written through its indexer, so a new PairList must accept those two
                // indices.
                this.Options[num].Step = 0;
                this.Options[num].Running = false;
			}
        }
    }

    class ChannelState
    {
        public bool[] Enabled = new bool[4];
        public int Sequence;
        public string Caption;
        public char Prefix;
        public Sequencing.ChannelType Route;
        public string Alias;
        public string Comment;
        public bool[] Muted = new bool[4];
        public bool[] Pinned = new bool[4];
        public ChannelState()
		{
			this.Sequence = 0;
            this.Caption = "";
			this.Prefix = ' ';
            this.Alias = "";
            this.Route = Sequencing.ChannelType.None;
            this.Comment = "";
			// One loop clears the three parallel four-slot arrays together, so the Enabled, Muted
			// and Pinned flags all start false.
			for (int num = 0; num <= 3; num++)
			{
                this.Enabled[num] = false;
                this.Muted[num] = false;
                this.Pinned[num] = false;
			}
        }
    }
}
