/*
 * Turns plate setup rows into a fixed-width transfer listing. BuildSegments reads rows until it
 * finds a non-positive Slot or reaches the end of the list, and for each row AssignChannels labels
 * up to two channel slots and counts them. BuildSteps turns each segment into a SequenceStep, and
 * rewrites the source text when the two plate IDs differ. FormatSequence then walks the steps two
 * at a time, merging consecutive repeats of a pair and alternating pair patterns into Span ranges.
 * ComposeText renders a header and then one padded row per span. Each call builds its segment,
 * step and span lists fresh, and no state outlives a call.
 */
using System;
using System.Collections.Generic;

using Sequencing;

/// <summary>
/// Provides platform-configuration agnostic methods for performing common
/// functions.
/// </summary>
internal static class SequenceFormatter
{
	#region Defined Constants
	#region Matrix ChannelType
	private const int FirstSlot = 0;
	private const int SecondSlot = 1;
	#endregion
	#region Matrix ChannelType Character Array
	/// <summary>
	/// Slot statuses: slots counted as fills get Primary or Secondary, and slots counted as draws
	/// get Shared.
	/// </summary>
	private const char SharedStatus = '0';
	private const char PrimaryStatus = '1';
	private const char SecondaryStatus = '2';
	#endregion
	#region ChannelType Filling Array Indices
	/// <summary>
	/// AssignChannels stores these codes in ChannelSlot.Label as decimal strings and later compares
	/// the strings, so codes used in the same call must differ from each other.
	/// </summary>
	private const int PlainLabel = 10;
	private const int SingleLabel = 11;
	private const int SharedLabel = 12;
	private const int SingleAltLabel = 22;
	#endregion
	#region Matrix Filling Array Indices
	/// <summary>
	/// These codes apply only when draws are reused, and IsRowFormat chooses between the row and
	/// column variants.
	/// </summary>
	private const int RowLabel = 40;
	private const int ColumnLabel = 41;
	private const int RowPairLabel = 42;
	private const int ColumnPairLabel = 43;
	#endregion
	private const string StartText = "Start";
	private const string EndText = "End";
	/// <summary>
	/// A row whose code starts with this character becomes Special and gets no slot label.
	/// </summary>
	private const char SpecialCode = 'P';
	#endregion

	/// <summary>
	/// Composes the transfer listing for a plate setup, consolidating repeated step pairs.
	/// </summary>
	/// <param name="model">Sequencing machine model.</param>
	/// <param name="volume">Volume value.</param>
	/// <param name="first">First plate ID.</param>
	/// <param name="second">Second plate ID.</param>
	/// <param name="reuseDraw">Range text preset flag.</param>
	/// <param name="plateSetup">Plate setup rows.</param>
	/// <returns>Formatted listing text.</returns>
	public static string FormatSequence( Model model, int volume, string first, string second, bool reuseDraw, NodeList plateSetup )
	{
		string retVal = string.Empty;
		
		List<Span> consolidatedList = new List<Span>();
		
		// These are the spans being built: pair[0] tracks the step at j and pair[1] the step at j
		// + 1. New instances are made on each pass because earlier spans are already held in
		// consolidatedList.
		Span[] pair = new Span[ 2 ];
		
		// Holds copies of the second pair of an alternating pattern, so the chained loop can match
		// its later repeats.
		SequenceStep[] line = new SequenceStep[ 2 ];
		
		List<SequenceStep> lineList = BuildSteps( model, volume, first, second, plateSetup );
		
		// Step width. Steps are compared in pairs, so j moves by two, and ComposeText uses the
		// same width to print the second index of a range.
		int i = 2;
		int j = 0;
		
		while( j < lineList.Count )
		{
			for( int k = pair.GetLowerBound( 0 ); k <= pair.GetUpperBound( 0 ); k++ )
				pair[ k ] = new Span();
			
			for( int k = line.GetLowerBound( 0 ); k <= line.GetUpperBound( 0 ); k++ )
				line[ k ] = new SequenceStep();
			
			// Set when a pass merges more than one occurrence; it decides whether pair[1] is
			// emitted and whether j steps back.
			bool dlp = false;
			
			// Default.
			pair[ 0 ].Step = lineList[ j ].Clone();
			if( j + 1 < lineList.Count )
				pair[ 1 ].Step = lineList[ j + 1 ].Clone();
			// Span indices are 1-based positions in lineList, so the step at j is numbered j + 1.
			pair[ 0 ].FirstIndex = j + 1;
			pair[ 0 ].LastIndex = j + 1;
			pair[ 1 ].FirstIndex = j + 2;
			pair[ 1 ].LastIndex = j + 2;
			j += i;
			
			// Consecutive repeats of the same pair.
			while( ( j + 1 < lineList.Count ) && ( pair[ 0 ].Step.IsSameStep( lineList[ j ] ) && pair[ 1 ].Step.IsSameStep( lineList[ j + 1 ] ) ) )
			{
				// Example: steps A B A B A B give pair[0] 1..5 and pair[1] 2..6 after two passes
				// of this loop, with j ending at 6.
				dlp = true;
				pair[ 0 ].LastIndex = j + 1;
				pair[ 1 ].LastIndex = j + 2;
				j += i;
			}
			
			// Pack-able match test.
			// [x] [y]
			// [y] [x]
			if( ( dlp == false ) && ( j + i * 2 + 1 < lineList.Count ) && ( pair[ 0 ].Step.IsSameStep( lineList[ j + i ] ) && lineList[ j ].IsSameStep( lineList[ j + i * 2 ] ) ) && ( pair[ 1 ].Step.IsSameStep( lineList[ j + i + 1 ] ) && lineList[ j + 1 ].IsSameStep( lineList[ j + i * 2 + 1 ] ) ) )
			{
				// Reached only when the pair at j - 2 recurs at j + 2 and the pair at j recurs at
				// j + 4, as in A B X Y A B X Y. The keys and first values of X and Y become the
				// spans' Suffix and Prefix, so one row can name both.
				pair[ 0 ].Suffix = lineList[ j ].Key;
				pair[ 0 ].Prefix = lineList[ j ].Rights[ 0 ];
				line[ 0 ] = lineList[ j ].Clone();
				pair[ 1 ].Suffix = lineList[ j + 1 ].Key;
				pair[ 1 ].Prefix = lineList[ j + 1 ].Rights[ 0 ];
				line[ 1 ] = lineList[ j + 1 ].Clone();
				
				// Chained pack-able.
				j -= i;
				
				// j was moved back to the A of the pattern, so the first pass matches the block
				// already tested. Each pass covers four steps: for A B X Y A B X Y, passes at j =
				// 0 and j = 4 leave pair[0] at 1..7, pair[1] at 2..8 and j at 8.
				while( ( j + i + 1 < lineList.Count ) && ( pair[ 0 ].Step.IsSameStep( lineList[ j ] ) && line[ 0 ].IsSameStep( lineList[ j + i ] ) ) && ( pair[ 1 ].Step.IsSameStep( lineList[ j + 1 ] ) && line[ 1 ].IsSameStep( lineList[ j + i + 1 ] ) ) )
				{
					dlp = true;
					pair[ 0 ].LastIndex = j + i + 1;
					pair[ 1 ].LastIndex = j + i + 2;
					j += i * 2;
				}
			}
			
			// pair[0] is emitted on every pass, and pair[1] only when merging happened.
			consolidatedList.Add( pair[ 0 ] );
			
			if( dlp )
			{
				consolidatedList.Add( pair[ 1 ] );
				continue;
			}
			else
			{
				// Nothing was merged, so only the first step was used; stepping back one from j +
				// 2 lets the second step open the next pair. Example: A B C with no matches emits
				// A, B and C each as a one-index span.
				j--;
				continue;
			}
		}
		
		retVal = ComposeText( model, volume, reuseDraw, i, consolidatedList );
		
		return retVal;
	}

	private static string ComposeText( Model m, int v, bool reuseDraw, int rowKit, List<Span> cL )
	{
		string csv = string.Empty;
		string range = ( reuseDraw ) ? StringTable.tne( 109302 ) : "";
		
		// Characteristics.
		string tname = Enum.Format( typeof( Model ), m, StringTable.tne( 109310 ) );
		tname = tname.Remove( 2 );
		tname = String.Format( StringTable.tne( 2359 ), tname, v.ToString( StringTable.tne( 103543 ) ) );
		// The header starts the text, and each span then appends one row through the format at
		// 109381, which takes the text built so far as its first argument.
		csv = String.Format( StringTable.tne( 109312 ), StringTable.tne( 102529 ), StringTable.tne( 102409 ), StringTable.tne( 102491 ), StringTable.tne( 102500 ), StringTable.tne( 102544 ) );
		
		for( int j = 0; j < cL.Count; j++ )
		{
			// A one-index span prints the bare number. Otherwise the first two occurrences are
			// printed, plus the last two when (LastIndex - FirstIndex) / 2 is over 1. Span 1..7
			// with rowKit 2 gives 3, so 1 and 3 plus 5 and 7 are formatted, while span 1..3 gives
			// 1 and prints only 1 and 3.
			if( cL[ j ].FirstIndex == cL[ j ].LastIndex )
				range = cL[ j ].FirstIndex.ToString();
			else
			{
				range = String.Format( StringTable.tne( 109348 ), cL[ j ].FirstIndex, cL[ j ].FirstIndex + rowKit );
				if( ( ( cL[ j ].LastIndex - cL[ j ].FirstIndex ) / 2 ) > 1 )
					range = String.Format( StringTable.tne( 109361 ), range, cL[ j ].LastIndex - rowKit, cL[ j ].LastIndex.ToString() );
			}
			
			// Transfer No.
			string transfer;
			// A packed span joins its own key with the alternate step's key, and any other span
			// shows its step text.
			if( !string.IsNullOrEmpty( cL[ j ].Suffix ) )
				transfer = String.Concat( cL[ j ].Step.Key.Trim(), cL[ j ].Suffix.Trim() );
			else
				transfer = cL[ j ].Step.Text.Trim();
			
			// Volume.
			string amount;
			// Both values are shown only when a packed span's alternate value differs from its
			// own.
			if( !string.IsNullOrEmpty( cL[ j ].Prefix ) && ( cL[ j ].Prefix.Trim() != cL[ j ].Step.Rights[ 0 ].Trim() ) )
				amount = String.Format( StringTable.tne( 1944 ), cL[ j ].Step.Rights[ 0 ].Trim(), cL[ j ].Prefix.Trim() );
			else
				amount = cL[ j ].Step.Rights[ 0 ].Trim();
			
			string channel;
			// A zero code means the row had no channel character, because NormalizeChannel turns a
			// blank Side into zero. Such rows print a prefixed range and channel, with an empty
			// source and transfer.
			if( cL[ j ].Step.Code != System.Convert.ToChar( 0 ) )
			{
				channel = String.Concat( cL[ j ].Step.Code, cL[ j ].Step.ExtraFlags.Text );
				string source = ( cL[ j ].Step.Lefts[ 0 ] ?? string.Empty ).Trim();
				// Source is centred in about 14 columns and transfer in about 7, while channel and
				// amount get trailing spaces, amount to 10 columns. For source "AB", (14 - 2) / 2
				// + 2 = 8, so six spaces go before it, and text longer than its width is not cut.
				csv = String.Format( StringTable.tne( 109381 ), csv, range.PadLeft( 20 ), source.PadLeft( ( 14 - source.Length ) / 2 + source.Length ), channel.PadRight( ( 8 - channel.Length ) / 2 + channel.Length ), amount.PadRight( 10 - amount.Length + amount.Length ), transfer.PadLeft( ( 7 - transfer.Length ) / 2 + transfer.Length ) );
			}
			else
			{
				channel = cL[ j ].Step.ExtraFlags.Text;
				csv = String.Format( StringTable.tne( 109381 ), csv, String.Concat( StringTable.tne( 109411 ), range ).PadLeft( 20 ), "", String.Concat( StringTable.tne( 2013 ), channel.PadRight( ( 8 - channel.Length ) / 2 + channel.Length ) ), amount.PadRight( 10 - amount.Length + amount.Length ), string.Empty );
			}
		}
		
		return csv;
	}
	
	/// <summary>
	/// Builds the sequence steps from the plate setup segments.
	/// </summary>
	private static List<SequenceStep> BuildSteps( Model model, int volume, string first, string second, NodeList plateSetup )
	{
		List<SequenceStep> lineList = new List<SequenceStep>();
		List<Segment> segments = BuildSegments( model, volume, first, second, plateSetup );
		
		for( int j = 0; j < segments.Count; j++ )
		{
			Segment segment = segments[ j ];
			
			if( ( segment.Details.Kind == ChannelKind.None ) && string.IsNullOrEmpty( segment.Slots[ 0 ].Label ) )
				break;
			
			SequenceStep step = new SequenceStep();
			step.Index = j;
			// Flags come from the row's Secondary flags and ExtraFlags from its Primary flags;
			// only ExtraFlags takes part in IsSameStep and in the printed channel text.
			step.Flags = segment.Details.OnMask.Clone();
			step.ExtraFlags = segment.Details.OffMask.Clone();
			step.Code = segment.Details.Channel;
			// Key and Text both come from the row's Code, through Note and Code.
			step.Key = segment.Details.Note;
			step.Text = segment.Details.Code;
			step.Lefts[ 0 ] = segment.Slots[ 0 ].Left;
			step.Rights[ 0 ] = segment.Slots[ 0 ].Value;
			step.Lefts[ 1 ] = segment.Slots[ 1 ].Left;
			step.Rights[ 1 ] = segment.Slots[ 1 ].Value;
			step.Kind = segment.Details.Kind;
			
			// Rights[0] is never null here because ChannelSlot starts Value empty. When the IDs
			// differ, a value holding the first marker, or the second marker with any ExtraFlags
			// bit set, names both IDs, and other rows add a suffix to the slot's source. The first
			// marker wins when both appear.
			if( step.Rights[ 0 ].Contains( StringTable.tne( 103184 ) ) && ( first != second ) )
				step.Lefts[ 0 ] = String.Concat( first, StringTable.tne( 2011 ), second );
			else if( step.Rights[ 0 ].Contains( StringTable.tne( 103190 ) ) && ( first != second ) )
			{
				if( step.ExtraFlags.Bits != 0 )
					step.Lefts[ 0 ] = String.Concat( first, StringTable.tne( 2011 ), second );
				else
					step.Lefts[ 0 ] = String.Concat( segment.Slots[ 0 ].Left, StringTable.tne( 103376 ) );
			}
			else if( first != second )
				step.Lefts[ 0 ] = String.Concat( segment.Slots[ 0 ].Left, StringTable.tne( 103376 ) );
			
			lineList.Add( step );
		}
		
		return lineList;
	}
	
	/// <summary>
	/// Builds the channel segments for each plate setup row.
	/// </summary>
	private static List<Segment> BuildSegments( Model model, int volume, string first, string second, NodeList plateSetup )
	{
		char ch = (char)0;
		ChannelKind chan = ChannelKind.None;
		
		// Row.
		int row = 0;
		
		// This stays false here, so AssignChannels always takes its plain-label branches and never
		// calls IsRowFormat from this path.
		bool reuseDraw = false;
		
		List<Segment> segments = new List<Segment>();
		
		// Per-slot counters reset for each row: refill counts fills and volumes counts draws as
		// AssignChannels sets them. A slot with a nonzero sum gets the row's value and source.
		int[] refill = new int[ 2 ];
		int[] volumes = new int[ 2 ];
		
		bool firstIter;
		bool addTest;
		bool fullMatrix;
		// Four models get both a second channel and a full matrix, two get a full matrix only at
		// volumes 57, 97 or 187, and any other model gets neither.
		switch( model )
		{
			case Model.GXD:
			case Model.GXP:
			case Model.GLD:
			case Model.GLP:
				addTest = true;
				fullMatrix = true;
				break;
			case Model.GFD:
			case Model.GFP:
				addTest = false;
				fullMatrix = ( volume == 57 ) || ( volume == 97 ) || ( volume == 187 );
				break;
			default:
				addTest = false;
				fullMatrix = false;
				break;
		}
		
		// Reading stops at the first row whose Slot is not positive, or at the end of the list.
		while( plateSetup[ row ].Slot > 0 )
		{
			for( int j = refill.GetLowerBound( 0 ); j <= refill.GetUpperBound( 0 ); j++ )
			{
				refill[ j ] = 0;
				volumes[ j ] = 0;
			}
			
			// True for the last row read: either the list's last index or a row whose next row has
			// a non-positive Slot. AssignChannels gives such a row no second slot unless the
			// matrix is full.
			if( row == plateSetup.LastIndex( 0 ) )
				firstIter = true;
			else
				firstIter = plateSetup[ row + 1 ].Slot <= 0;
			
			Segment rowTemporary = new Segment();
			
			rowTemporary.Details.OnMask = new FlagSet( plateSetup[ row ].Secondary.GetFlags() );
			rowTemporary.Details.OffMask = new FlagSet( plateSetup[ row ].Primary.GetFlags() );
			rowTemporary.Details.Note = plateSetup[ row ].Code;
			rowTemporary.Details.Code = plateSetup[ row ].Code;
			
			// The third character of the model name selects the primary status, so Model names
			// need at least three characters. Code must be non-empty because its first character is
			// read.
			AssignChannels( ref refill, ref volumes, model.ToString()[ 2 ] == 'D', addTest, firstIter, fullMatrix, reuseDraw, rowTemporary.Slots, plateSetup[ row ].Code[ 0 ], plateSetup[ row ].Label, out chan );
			rowTemporary.Details.Kind = chan;
			
			// Special rows keep their Side channel as it is. All other rows go through the
			// per-model mapping first.
			if( rowTemporary.Details.Kind == ChannelKind.Special )
				NormalizeChannel( plateSetup[ row ].Side, out ch );
			else
				NormalizeChannel( ResolveChannel( model, plateSetup[ row ].Side ), out ch );
			
			// This becomes the step's code, where zero means blank.
			rowTemporary.Details.Channel = ch;
			
			// Copy only nonzero values.
			for( int j = rowTemporary.Slots.GetLowerBound( 0 ); j <= rowTemporary.Slots.GetUpperBound( 0 ); j++ )
			{
				// Hot gives slot 0 the first ID and slot 1 the second, Cold swaps them, and any
				// other ChannelType leaves Left unset.
				if( ( refill[ j ] + volumes[ j ] ) > 0 )
				{
					rowTemporary.Slots[ j ].Value = plateSetup[ row ].Label;
					
					if( ( ( plateSetup[ row ].Channel == ChannelType.Hot ) && ( j == 0 ) ) ||
						( ( plateSetup[ row ].Channel == ChannelType.Cold ) && ( j == 1 ) ) )
						rowTemporary.Slots[ j ].Left = first;
					else if( ( ( plateSetup[ row ].Channel == ChannelType.Cold ) && ( j == 0 ) ) ||
						( ( plateSetup[ row ].Channel == ChannelType.Hot ) && ( j == 1 ) ) )
						rowTemporary.Slots[ j ].Left = second;
				}
			}
			
			segments.Add( rowTemporary );
			row++;
			
			// Ends the loop after the last row, so the Slot test never reads index Count.
			if( row >= plateSetup.Count )
				break;
		}
		
		return segments;
	}
	
	/// <summary>
	/// Assigns channel labels and states to the slots of a row.
	/// </summary>
	/// <param name="fills">Primary label counts per slot.</param>
	/// <param name="draws">Secondary label counts per slot.</param>
	/// <param name="primary">Primary status selector.</param>
	/// <param name="dual">Enables second channel.</param>
	/// <param name="following">Following row state.</param>
	/// <param name="full">Full matrix.</param>
	/// <param name="reuse">Reuse draw channels.</param>
	/// <param name="slots">Channel slots.</param>
	/// <param name="code">Row code character.</param>
	/// <param name="format">Row format text.</param>
	/// <param name="kind">Channel kind in use.</param>
	private static void AssignChannels( ref int[] fills, ref int[] draws, bool primary, bool dual, bool following, bool full, bool reuse, ChannelSlot[] slots, char code, string format, out ChannelKind kind )
	{
		// color marks fill slots, while color2 and color3 mark draw slots. Without reuse, fills
		// use PlainLabel, and with reuse they use the row or column code chosen by IsRowFormat.
		string color;
		if( reuse == false )
			color = PlainLabel.ToString();
		else if( IsRowFormat( format ) )
			color = RowLabel.ToString();
		else
			color = ColumnLabel.ToString();
		
		string color2;
		string color3;
		// With dual channels and no reuse, both draw labels are SharedLabel; without dual, the
		// draws in slot 0 and slot 1 get distinct single codes.
		if( dual == true )
		{
			if( reuse == true )
			{
				if( IsRowFormat( format ) )
				{
					color2 = RowPairLabel.ToString();
					color3 = ColumnPairLabel.ToString();
				}
				else
				{
					color2 = ColumnPairLabel.ToString();
					color3 = RowPairLabel.ToString();
				}
			}
			else
			{
				color2 = SharedLabel.ToString();
				color3 = SharedLabel.ToString();
			}
		}
		else
		{
			color2 = SingleLabel.ToString();
			color3 = SingleAltLabel.ToString();
		}
		
		// The markers are tested in order. The first gives one draw slot, and the second gives a
		// fill slot plus a draw copy in slot 1, unless this is the last row of a non-full matrix.
		// Otherwise the code character picks Special or Single, and Special rows set no label, so
		// neither counter moves.
		if( format.Contains( StringTable.tne( 103184 ) ) )
		{
			slots[ 0 ].Label = color2;
			kind = ChannelKind.Paired;
		}
		else if( format.Contains( StringTable.tne( 103190 ) ) )
		{
			slots[ 0 ].Label = color;
			if( !following || full )
			{
				// Cloning copies slot 0's status and source before the label is replaced.
				slots[ 1 ] = slots[ 0 ].Clone();
				slots[ 1 ].Label = color3;
			}
			kind = ChannelKind.Paired;
		}
		else if( code == SpecialCode )
		{
			kind = ChannelKind.Special;
		}
		else
		{
			slots[ 0 ].Label = color;
			kind = ChannelKind.Single;
		}
		
		// Collect ChannelType types and volumes.
		for( int j = slots.GetLowerBound( 0 ); j <= slots.GetUpperBound( 0 ); j++ )
		{
			// The continue keeps a fill slot from also being tested as a draw. Example: a Single
			// row with primary true gets fills[0] = 1 and PrimaryStatus, while a first-marker row
			// gets draws[0] = 1 and SharedStatus.
			if( slots[ j ].Label == color )
			{
				fills[ j ]++;
				if( primary == true )
					slots[ j ].Status = PrimaryStatus;
				else
					slots[ j ].Status = SecondaryStatus;
				continue;
			}
			
			if( slots[ j ].Label == color2 || slots[ j ].Label == color3 )
			{
				draws[ j ]++;
				slots[ j ].Status = SharedStatus;
			}
		}
	}
	
	/// <summary>
	/// Maps a blank channel character to the null character.
	/// </summary>
	private static void NormalizeChannel( char value, out char result )
	{
		// Only a space counts as blank here; other characters pass through unchanged.
		if( value == ' ' )
		{
			result = System.Convert.ToChar( 0 );
			return;
		}
		
		result = value;
	}
	
	/// <summary>
	/// Resolves the channel character for a model.
	/// </summary>
	private static char ResolveChannel( Model model, char fallback )
	{
		char c = fallback;
		// The result depends on the Model enum's numeric values: models valued 4 or 5 get 'L', SXD
		// and SXP get 'H', and any other model keeps the row's Side. The offset test comes first.
		int offset = ( int )model - 4;
		
		if( ( offset == 0 ) || ( offset == 1 ) )
			c = 'L';
		else if( ( model == Model.SXD ) || ( model == Model.SXP ) )
			c = 'H';
		
		return c;
	}
	
	/// <summary>
	/// ChannelType test for 16x24.
	/// </summary>
	private static bool IsRowFormat( string s )
	{
		// Strings shorter than two characters count as non-row formats instead of failing on the
		// index.
		return ( ( s.Length > 1 ) && ( s[ 1 ] == 'R' ) );
	}
	
	#region Helper Structures
	/// <summary>
	/// Channel types.
	/// </summary>
	private enum ChannelKind : int
	{
		/// <summary>
		/// A new StepDetails starts with this value; AssignChannels sets one of the other three for
		/// every row.
		/// </summary>
		None = 0,
		Single = 1,
		Paired = 2,
		Special = 3
	}
	
	/// <summary>
	/// Holds one step: its channel code, flags, key, text, and two source/value pairs.
	/// FormatSequence compares these with IsSameStep to find repeats.
	/// </summary>
	private sealed class SequenceStep
	{
		private int index;
		private FlagSet flags;
		private FlagSet extraFlags;
		private char code;
		private string key;
		private string text;
		private string[] lefts;
		private string[] rights;
		private ChannelKind kind;
		
		public SequenceStep()
		{
			// Lefts and Rights have two entries each, matching the two entries of Segment.Slots.
			this.flags = new FlagSet( false, false, false, false );
			
			this.lefts = new string[ 2 ];
			
			this.extraFlags = new FlagSet( false, false, false, false );
			this.rights = new string[ 2 ];
		}
		
		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}
		public FlagSet Flags
		{
			get
			{
				return this.flags;
			}
			set
			{
				this.flags = value;
			}
		}
		public FlagSet ExtraFlags
		{
			get
			{
				return this.extraFlags;
			}
			set
			{
				this.extraFlags = value;
			}
		}
		public char Code
		{
			get
			{
				return this.code;
			}
			set
			{
				this.code = value;
			}
		}
		public string Key
		{
			get
			{
				return this.key;
			}
			set
			{
				this.key = value;
			}
		}
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}
		public string[] Lefts
		{
			get
			{
				return this.lefts;
			}
			set
			{
				this.lefts = value;
			}
		}
		public string[] Rights
		{
			get
			{
				return this.rights;
			}
			set
			{
				this.rights = value;
			}
		}
		public ChannelKind Kind
		{
			get
			{
				return this.kind;
			}
			set
			{
				this.kind = value;
			}
		}
		
		/// <summary>
		/// Copy.
		/// </summary>
		public SequenceStep Clone()
		{
			SequenceStep retVal = new SequenceStep();
			
			retVal.Code = this.Code;
			retVal.Index = this.Index;
			retVal.Flags = this.Flags.Clone();
			retVal.ExtraFlags = this.ExtraFlags.Clone();
			retVal.Text = this.Text;
			// The Lefts and Rights arrays are shared with the source step rather than copied,
			// while both flag sets are copied. Writing an element through the clone changes the
			// original.
			retVal.Lefts = this.Lefts;
			retVal.Rights = this.Rights;
			retVal.Key = this.Key;
			retVal.Kind = this.Kind;
			
			return retVal;
		}
		
		/// <summary>
		/// Equality without the index.
		/// </summary>
		public bool IsSameStep( SequenceStep a )
		{
			// Index, Text, Flags and Kind are ignored, so steps from different rows match when
			// key, code, ExtraFlags, sources and values agree. String == treats two nulls as
			// equal.
			return
				( this.Key	== a.Key	)	&&
				( this.Code	== a.Code	)	&&
				( this.ExtraFlags.Equals(	a.ExtraFlags	) )	&&
				( this.Lefts[ 0 ] == a.Lefts[ 0 ] )	&&
				( ( this.Lefts[ 1 ] == a.Lefts[ 1 ] )	&&
				( this.Rights[ 0 ] == a.Rights[ 0 ] )	&&
				( this.Rights[ 1 ] == a.Rights[ 1 ] ) )	;
		}
	}
	
	/// <summary>
	/// A run of step positions printed as one listing row. Step is the step shown, and Suffix and
	/// Prefix are set only for packed alternating spans.
	/// </summary>
	private sealed class Span
	{
		/// <summary>
		/// These are 1-based positions in the step list, and they are equal when the span covers
		/// one step.
		/// </summary>
		private int firstIndex;
		private int lastIndex;
		private string suffix;
		private string prefix;
		private SequenceStep step;
		
		public Span()
		{
		}
		
		public int FirstIndex
		{
			get
			{
				return this.firstIndex;
			}
			set
			{
				this.firstIndex = value;
			}
		}
		public int LastIndex
		{
			get
			{
				return this.lastIndex;
			}
			set
			{
				this.lastIndex = value;
			}
		}
		public string Suffix
		{
			get
			{
				return this.suffix;
			}
			set
			{
				this.suffix = value;
			}
		}
		public string Prefix
		{
			get
			{
				return this.prefix;
			}
			set
			{
				this.prefix = value;
			}
		}
		public SequenceStep Step
		{
			get
			{
				return this.step;
			}
			set
			{
				this.step = value;
			}
		}
	}
	
	/// <summary>
	/// Holds one plate setup row: its details plus two slots, which the constructor creates.
	/// </summary>
	private sealed class Segment
	{
		private StepDetails details;
		private ChannelSlot[] slots;
		
		public Segment()
		{
			this.details = new StepDetails();
			
			this.slots = new ChannelSlot[ 2 ];
			
			for( int j = this.slots.GetLowerBound( 0 ); j <= this.slots.GetUpperBound( 0 ); j++ )
				this.slots[ j ] = new ChannelSlot();
		}
		
		/// <summary>
		/// 0 is sampleplate, 1 is destplate.
		/// </summary>
		public ChannelSlot[] Slots
		{
			get
			{
				return this.slots;
			}
			set
			{
				this.slots = value;
			}
		}
		public StepDetails Details
		{
			get
			{
				return this.details;
			}
			set
			{
				this.details = value;
			}
		}
	}
	
	/// <summary>
	/// Value starts as an empty string, while Left and Label start null.
	/// </summary>
	private sealed class ChannelSlot
	{
		private string value;
		private char tag;
		
		private string left;
		private string label;
		
		private char status;
		
		public ChannelSlot()
		{
			this.value = string.Empty;
		}
		
		/// <summary>
		/// Copies every field; all of them are strings or chars.
		/// </summary>
		public ChannelSlot Clone()
		{
			ChannelSlot a = new ChannelSlot();
			
			a.tag = this.tag;
			a.value = this.value;
			
			a.left = this.left;
			
			a.label = this.label;
			
			a.status = this.status;
			
			return a;
		}
		
		public string Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}
		public char Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				this.tag = value;
			}
		}
		
		public string Left
		{
			get
			{
				return this.left;
			}
			set
			{
				this.left = value;
			}
		}
		
		public string Label
		{
			get
			{
				return this.label;
			}
			set
			{
				this.label = value;
			}
		}
		
		public char Status
		{
			get
			{
				return this.status;
			}
			set
			{
				this.status = value;
			}
		}
	}
	
	/// <summary>
	/// Holds four flags in a fixed array. Bits and GetHashCode read flag j as worth 2^j, so true,
	/// false, true, false gives 5.
	/// </summary>
	private sealed class FlagSet
	{
		private bool[] bits;
		
		private FlagSet()
		{
			this.bits = new bool[ 4 ];
		}
		/// <summary>
		/// The array needs exactly four entries: a longer one throws the exception here, and a
		/// shorter one fails inside the copy loop.
		/// </summary>
		public FlagSet( bool[] m ) : this()
		{
			if( m.Length > this.bits.Length )
				throw new Exception( StringTable.tne( 109423 ) );
			for( int n = this.bits.GetLowerBound( 0 ); n <= this.bits.GetUpperBound( 0 ); n++ )
				this.bits[ n ] = m[ n ];
		}
		
		public FlagSet( bool a, bool b, bool c, bool d ) : this()
		{
			this.bits[ 0 ] = a;
			this.bits[ 1 ] = b;
			this.bits[ 2 ] = c;
			this.bits[ 3 ] = d;
		}
		
		public FlagSet Clone()
		{
			FlagSet retVal = new FlagSet();
			
			for( int j = this.bits.GetLowerBound( 0 ); j <= this.bits.GetUpperBound( 0 ); j++ )
				retVal.bits[ j ] = this.bits[ j ];
			
			return retVal;
		}
		
		public override bool Equals( object obj )
		{
			bool retVal = true;
			
			if( obj == null )
				return false;
			
			FlagSet other = obj as FlagSet;
			if( other == null )
				return false;
			
			// Compares all four flags, so equal sets also give equal GetHashCode values.
			for( int j = this.bits.GetLowerBound( 0 ); j <= this.bits.GetUpperBound( 0 ); j++ )
				retVal &= ( this.bits[ j ] == other.bits[ j ] );
			
			return retVal;
		}
		
		public override int GetHashCode()
		{
			int retVal = 0;
			for( int j = this.bits.GetLowerBound( 0 ); j <= this.bits.GetUpperBound( 0 ); j++ )
			{
				if( this.bits[ j ] == true )
					retVal += System.Convert.ToInt32( System.Math.Pow( 2, j ) );
			}
			
			return retVal;
		}
		
		public int Bits
		{
			get
			{
				int retVal = 0;
				for( int j = this.bits.GetLowerBound( 0 ); j <= this.bits.GetUpperBound( 0 ); j++ )
				{
					if( this.bits[ j ] == true )
						retVal += System.Convert.ToInt32( System.Math.Pow( 2, j ) );
				}
				
				return retVal;
			}
		}
		public string Text
		{
			get
			{
				string retVal = string.Empty;
				
				for( int j = this.bits.GetLowerBound( 0 ); j <= this.bits.GetUpperBound( 0 ); j++ )
				{
					// Appends, in order, j + 1 for a set flag or '0' for a clear one through the
					// format at 3573; the result feeds the channel column.
					if( this.bits[ j ] == true )
						retVal = string.Format( StringTable.tne( 3573 ), retVal, j + 1 );
					else
						retVal = string.Format( StringTable.tne( 3573 ), retVal, '0' );
				}
				
				return retVal;
			}
		}
	}
	
	/// <summary>
	/// ChannelType and source/ dest plate information.
	/// </summary>
	private sealed class StepDetails
	{
		private char channel;
		/// <summary>
		/// OnMask holds the row's Secondary flags and OffMask its Primary flags; Note and Code both
		/// hold the row's Code.
		/// </summary>
		private FlagSet onMask;
		private FlagSet offMask;
		private string note;
		private string code;
		private ChannelKind kind;
		public ChannelKind Kind
		{
			get
			{
				return this.kind;
			}
			set
			{
				this.kind = value;
			}
		}
		public string Code
		{
			get
			{
				return this.code;
			}
			set
			{
				this.code = value;
			}
		}
		public string Note
		{
			get
			{
				return this.note;
			}
			set
			{
				this.note = value;
			}
		}
		public FlagSet OffMask
		{
			get
			{
				return this.offMask;
			}
			set
			{
				this.offMask = value;
			}
		}
		public FlagSet OnMask
		{
			get
			{
				return this.onMask;
			}
			set
			{
				this.onMask = value;
			}
		}
		public char Channel
		{
			get
			{
				return this.channel;
			}
			set
			{
				this.channel = value;
			}
		}
	}
	#endregion
}
