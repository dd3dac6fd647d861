/// <summary>
/// Turns four coded strings with weights into up to two LayoutInfo segments. TallyWeights sums each
/// weight under the first character of its string, BuildSegment reduces the three sums to a
/// character pair, and FillSegments uses that pair with oln to fill the first two layout entries.
/// </summary>
public sealed class SegmentBuilder {
	static SegmentBuilder() {
		CachedAssemblyResolver.RegisterResolver();
	}

	/// <summary>
	/// Only the first character of each string is read, so an empty string throws. Characters other
	/// than 'H', 'M' and 'L' drop their weight. For example, julA "H…" with ex1a=3 and julC "M…"
	/// with ex2a=2 gives weightH=3, weightM=2 and weightL=0.
	/// </summary>
	public static void TallyWeights(string julA,string julB,string julC,string julD,int ex1a,int ex1b,int ex2a,int ex2b,out int weightH,out int weightM,out int weightL) {
		SegmentPart[] parts=new SegmentPart[4];
		parts[0].sij=julA[0];parts[1].sij=julB[0];parts[2].sij=julC[0];parts[3].sij=julD[0];
		parts[0].sik=ex1a;parts[1].sik=ex1b;parts[2].sik=ex2a;parts[3].sik=ex2b;
		weightH=0;weightM=0;weightL=0;
		for (int i=0;i<4;i++) {
			switch (parts[i].sij) {
				case 'H': weightH+=parts[i].sik; break;
				case 'L': weightL+=parts[i].sik; break;
				case 'M': weightM+=parts[i].sik; break;
				default: break;
			}
		}
	}

	/// <summary>
	/// The checks run in order, so later ones overwrite earlier ones. With both H and L positive,
	/// First ends as 'L'. Second is 'P' only when M is present alongside H or L. Only M gives "MF",
	/// and all zero leaves two spaces.
	/// </summary>
	public static CharPair BuildSegment(int weightH,int weightM,int weightL) {
		CharPair pair=new CharPair();
		pair.First=' ';
		pair.Second=' ';

		if (weightH>0) {
			pair.First='H';
			if (weightM>0)
				pair.Second='P';
			else
				pair.Second='F';
		}

		if (weightL>0) {
			pair.First='L';
			if (weightM>0)
				pair.Second='P';
			else
				pair.Second='F';
		}

		if ((weightM>0)&&(weightH==0)&&(weightL==0)) {
			pair.First='M';
			pair.Second='F';
		}

		return pair;
	}

	public static void FillSegments(string julA,string julB,string julC,string julD,int ex1a,int ex1b,int ex2a,int ex2b,int oln,ref LayoutInfo[] layouts) {
		int weightH;
		int weightM;
		int weightL;
		CharPair pair;
		// Both entries are reset first so that an unused second entry has known values. The
		// layouts array needs at least two elements.
		layouts[0].IsValid=false;layouts[0].Start=0;layouts[0].Length=0;layouts[0].FirstChar=' ';layouts[0].LastChar=' ';
		layouts[1].IsValid=false;layouts[1].Start=0;layouts[1].Length=0;layouts[1].FirstChar=' ';layouts[1].LastChar=' ';
		TallyWeights(julA,julB,julC,julD,ex1a,ex1b,ex2a,ex2b,out weightH,out weightM,out weightL);

		pair=BuildSegment(weightH,weightM,weightL);

		if (pair.Second=='P') {
			if (pair.First=='H') {
				// Example: oln=10 and weightM=3 give split=8, which is even. The first segment
				// then starts at 1 with Length 7, and the second starts at 8 running 'L' to 'H'.
				int split=oln-weightM+1;
				if (split%2==0) {
					layouts[0].IsValid=true;layouts[0].Start=1;layouts[0].FirstChar='H';layouts[0].LastChar='H';layouts[0].Length=split-1;
					layouts[1].IsValid=true;layouts[1].Start=split;layouts[1].FirstChar='L';layouts[1].LastChar='H';layouts[1].Length=oln;
				}
				else {
					layouts[0].IsValid=true;layouts[0].Start=1;layouts[0].LastChar='H';layouts[0].FirstChar='H';layouts[0].Length=split-1;
					layouts[1].IsValid=true;layouts[1].Start=split;layouts[1].FirstChar='H';layouts[1].LastChar='L';layouts[1].Length=oln;
				}
				return;
			}

			// Reached when First is 'L' and M is present. The first segment's length equals the M
			// weight, and its parity picks the end characters.
			int count=weightM;
			if (count%2==0) {
				layouts[0].IsValid=true;layouts[0].Start=1;layouts[0].FirstChar='H';layouts[0].LastChar='L';layouts[0].Length=count;
				layouts[1].IsValid=true;layouts[1].Start=count+1;layouts[1].FirstChar='L';layouts[1].LastChar='L';layouts[1].Length=oln;
			}
			else {
				layouts[0].IsValid=true;layouts[0].Start=1;layouts[0].LastChar='H';layouts[0].FirstChar='L';layouts[0].Length=count;
				layouts[1].IsValid=true;layouts[1].Start=count+1;layouts[1].FirstChar='L';layouts[1].LastChar='L';layouts[1].Length=oln;
			}
			return;
		}

		// An 'F' pair with H or L produces a single segment over oln that starts and ends with
		// that character.
		if (pair.First=='H'||pair.First=='L') {
			layouts[0].IsValid=true;layouts[0].Start=1;layouts[0].Length=oln;
			layouts[0].LastChar=pair.First;layouts[0].FirstChar=pair.First;
			layouts[1].IsValid=false;
			layouts[1].Start=0;layouts[1].Length=0;
			layouts[1].LastChar=' ';layouts[1].FirstChar=' ';
			return;
		}

		// Only M-only or all-zero weights reach here. Both produce one segment over oln running
		// 'L' to 'H'.
		layouts[0].IsValid=true;layouts[0].Start=1;layouts[0].Length=oln;layouts[0].LastChar='H';layouts[0].FirstChar='L';
		layouts[1].IsValid=false;
		layouts[1].Start=0;layouts[1].Length=0;layouts[1].LastChar=' ';layouts[1].FirstChar=' ';
	}
}
