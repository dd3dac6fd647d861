/// <summary>
/// Provides static lookups keyed by a CalcMode and either a one-based index or a side letter. An
/// out-of-range index or unhandled mode sets oops and returns a fallback ('F' or 99) instead of
/// throwing.
/// </summary>
public sealed class SegmentCodec {
	static SegmentCodec() {
		CachedAssemblyResolver.RegisterResolver();
	}
	/// <summary>
	/// An index from 1 to 8 picks one character from one of two looked-up strings, chosen by mode.
	/// </summary>
	public static char ReadDecodedChar(CalcMode ima,int ex,out bool oops) {
		string cha=StringTable.tne(109584);
		string chb=StringTable.tne(109593);
		oops=false;
		if (ex<1||ex>8) {oops=true;return 'F';}
		switch (ima) {
			case CalcMode.Straight:
				return cha[ex-1];
			case CalcMode.Crossed:
				return chb[ex-1];
		}
		oops=true;
		return 'F';
	}
	public static int MapChannelIndex(CalcMode ima,int ex,out bool oops) {
		oops=false;
		// Both tables are identical, so the mode only matters for setting oops. Each index maps to
		// the other half, for example 2 to 6 and 7 to 3.
		int[] jaa={5,6,7,8,1,2,3,4};
		int[] jab={5,6,7,8,1,2,3,4};
		if (ex<1||ex>8) {oops=true;return 99;}
		switch (ima) {
			case CalcMode.Straight:
				return jaa[ex-1];
			case CalcMode.Crossed:
				return jab[ex-1];
		}
		oops=true;
		return 99;
	}
	public static int MapPairIndex(CalcMode ima,int ex,out bool oops) {
		oops=false;
		// Straight swaps neighbours (3 to 4), while Crossed swaps adjacent pairs (3 to 1, 6 to 8).
		int[] jaa={2,1,4,3,6,5,8,7};
		int[] jab={3,4,1,2,7,8,5,6};
		if (ex<1||ex>8) {oops=true;return 99;}
		switch (ima) {
			case CalcMode.Straight:
				return jaa[ex-1];
			case CalcMode.Crossed:
				return jab[ex-1];
		}
		oops=true;
		return 99;
	}

	/// <summary>
	/// 'A' and 'R' give 'L'. Every other character, including 'L' itself, gives 'R'.
	/// </summary>
	public static char MirrorSide(char col) {
		switch (col) {
			case 'A':
			case 'R':
				return 'L';
		}
		return 'R';
	}
	public static FlagList BuildSlotMask(CalcMode ima,char col,out bool oops) {
		FlagList alva=new FlagList();
		oops=false;
		// Indices 0 to 7 are set below, so the mask needs at least eight items. An unrecognised
		// column returns the cleared mask with oops set.
		for (int i=0;i<alva.ItemCount;i++) alva[i]=false;
		switch (col) {
			case 'A':
			case 'L':
				switch (ima) {
					case CalcMode.Straight: alva[0]=true; alva[1]=true; alva[4]=true; alva[5]=true; break;
					case CalcMode.Crossed: alva[1]=true; alva[3]=true; alva[5]=true; alva[7]=true; break;
					default: oops=true; break;
				}
				break;
			default:
				oops=true;
				break;
			case 'B':
			case 'R':
				switch (ima) {
					case CalcMode.Straight: alva[2]=true; alva[3]=true; alva[6]=true; alva[7]=true; break;
					case CalcMode.Crossed: alva[0]=true; alva[2]=true; alva[4]=true; alva[6]=true; break;
					default: oops=true; break;
				}
				break;
		}
		return alva;
	}
}
