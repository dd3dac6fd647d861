/*
 * Tallies rows of a NodeList and turns runs of rows into labelled ChannelRecord entries.
 * RecordRouteEntries and RecordChannelEntries walk the list from row 0 and count each row with a
 * positive Slot. A row either raises the counter of the first entry with the same key or starts a
 * new entry at 1. CollectRouteLabels walks the rows with a shared SegmentWindow: FillSegmentWindow
 * loads up to four rows from a start index and picks a repeat span, and AppendRouteLabels closes a
 * run as one or two records. Each append is followed by Clear and a refill, because the window's
 * slots and Head describe the run being matched.
 */
using System;
using System.Collections;
using System.Windows.Forms;

public partial class CalculatorForm : Form {
	/// <summary>
	/// Counts repeated rows into entries keyed by Symbol, Name and the four Active flags, with
	/// Position holding the count. The walk stops at the list end, at the first row whose Quantity
	/// is zero, or once index passes 1000. A row with a negative Quantity is skipped but does not
	/// end the walk.
	/// </summary>
	private void RecordRouteEntries(NodeList list, ArrayList entries) {
		// Starts at -1 because the loop increments before each use, so row 0 is the first row
		// checked.
		int index = -1;
		bool found;
		do {
			index++;
			found = false;
			if (index >= list.Count)
				return;

			if (list[index].Slot > 0) {
				foreach (object item in entries) {
					RouteEntry entry = (RouteEntry)item;
					// An entry matches when its Symbol equals the row's Side, its Name equals the
					// Alias and all four Active flags equal Primary. Only the first match is
					// counted.
					if (entry.Symbol == list[index].Side && entry.Name == list[index].Alias
						&& entry.Active[0] == list[index].Primary[0] && entry.Active[1] == list[index].Primary[1]
						&& entry.Active[2] == list[index].Primary[2] && entry.Active[3] == list[index].Primary[3]) {
						found = true;
						entry.Position++;
						break;
					}
				}

				if (!found) {
					RouteEntry added = new RouteEntry();
					// For example, three rows with the same key at indexes 0, 3 and 5 end as one
					// entry with Position 3.
					added.Position = 1;
					added.Symbol = list[index].Side;
					added.Name = list[index].Alias;
					for (int k = 0; k <= 3; ++k) added.Active[k] = list[index].Primary[k];
					entries.Add(added);
				}
			}
		} while (index <= 1000 && list[index].Slot != 0);
	}

	/// <summary>
	/// Walks the rows and stops on the same conditions as RecordRouteEntries. The key is Side,
	/// Label, the four Primary flags and the channel kind. When inputs.Caption equals
	/// inputs.Description, kind is left out of matching, but a new entry still stores the kind of
	/// its first row.
	/// </summary>
	private void RecordChannelEntries(CalculationInputs inputs, NodeList list, ArrayList channels) {
		int index = -1;
		bool found;
		bool marked;
		Sequencing.ChannelType kind;
		do {
			index++;
			found = false;
			if (index >= list.Count)
				return;

			// A row counts as marked when its label contains either of two marker texts.
			marked = list[index].Label.IndexOf(StringTable.GetText2(102671)) > -1 || list[index].Label.IndexOf(StringTable.GetText2(102677)) > -1;
			// A marked row with no channel takes its kind from the row two ahead for the first
			// marker, or two behind for the second.
			if (marked && list[index].Channel == Sequencing.ChannelType.None)
				kind = (list[index].Label.IndexOf(StringTable.GetText2(102671)) > -1) ? list[index + 2].Channel : list[index - 2].Channel;
			else kind = list[index].Channel;

			if (list[index].Slot > 0) {
				foreach (object item in channels) {
					ChannelInfo channel = (ChannelInfo)item;
					bool sameFlags = channel.Flags[0] == list[index].Primary[0] && channel.Flags[1] == list[index].Primary[1]
						&& channel.Flags[2] == list[index].Primary[2] && channel.Flags[3] == list[index].Primary[3];
					if (inputs.Caption == inputs.Description) {
						if (channel.Delimiter == list[index].Side && sameFlags && channel.Label == list[index].Label) {
							found = true;
							channel.ChannelIndex++;
							break;
						}
					} else {
						if (channel.ChannelKind == kind && channel.Delimiter == list[index].Side && sameFlags && channel.Label == list[index].Label) {
							found = true;
							channel.ChannelIndex++;
							break;
						}
					}
				}

				if (!found) {
					ChannelInfo added = new ChannelInfo();
					added.ChannelIndex = 1;
					added.ChannelKind = kind;
					added.Delimiter = list[index].Side;
					added.Label = list[index].Label;
					for (int i = 0; i <= 3; ++i) added.Flags[i] = list[index].Primary[i];
					channels.Add(added);
				}
			}
		} while (index <= 1000 && list[index].Slot != 0);
	}

	/// <summary>
	/// Copies Code, Side and Label of rows start to start+3 into slots 0 to 3, but only for rows
	/// that exist with a positive Slot. Other slots keep their old contents, so callers clear the
	/// window first. Head is set only when the start row qualifies.
	/// </summary>
	private void FillSegmentWindow(int start, NodeList list, ref int span, SegmentWindow window) {
		int step = 0;
		bool blank = false;
		bool marked = false;
		if (start < list.Count && list[start].Slot > 0) {
			window.Head = start;
			window.Names[0] = list[start].Code;
			window.Flags[0] = list[start].Side;
			window.Labels[0] = list[start].Label;
		}
		if (start + 1 < list.Count && list[start + 1].Slot > 0) {
			window.Names[1] = list[start + 1].Code;
			window.Flags[1] = list[start + 1].Side;
			window.Labels[1] = list[start + 1].Label;
		}
		if (start + 2 < list.Count && list[start + 2].Slot > 0) {
			window.Names[2] = list[start + 2].Code;
			window.Flags[2] = list[start + 2].Side;
			window.Labels[2] = list[start + 2].Label;
		}
		if (start + 3 < list.Count && list[start + 3].Slot > 0) {
			window.Names[3] = list[start + 3].Code;
			window.Flags[3] = list[start + 3].Side;
			window.Labels[3] = list[start + 3].Label;
		}
		// Step stops at the first slot whose next name is blank or where a label carries the
		// second marker, and otherwise at 3. Names A,B,A,B give step 3 and span 2; names A,B,C,D
		// give span 4.
		do {
			step++;
			if (step < 3) {
				blank = window.Names[step + 1] == "" || window.Names[step + 1] == StringTable.GetText2(10196);
				marked = window.Labels[step].IndexOf(StringTable.GetText2(102677)) > -1 || window.Labels[step + 1].IndexOf(StringTable.GetText2(102677)) > -1;
			} else {
				marked = window.Labels[step].IndexOf(StringTable.GetText2(102677)) > -1;
			}
			if (blank)
				break;
		} while (!marked && step < 3);
		switch (step) {
		case 1: span = 2; return;
		// Names A,X,A mean the first and third slots repeat, so the pattern length is 2.
		case 2: if (window.Names[0] == window.Names[2]) { span = 2; return; } span = 3; return;
		case 3: if (window.Names[0] == window.Names[2] && window.Names[1] == window.Names[3]) { span = 2; return; } span = 4; return;
		default: span = 1; return; } }

	private void AppendRouteLabels(int end, SegmentWindow window, int span, NodeList list, ArrayList records) {
		int upper = 0;
		int lower = 0;
		int count;
		string label;
		ChannelRecord record;
		if (span > 0) {
			record = new ChannelRecord();
			window.Index = end;
			// Counts the rows from Head to end inclusive. The first record covers rows at even
			// offsets from Head and the second covers rows at odd offsets, both numbered from 1.
			int length = window.Index - (window.Head - 1);
			// This is the ceiling of half the length, and lower is the floor. For length 5, upper
			// is 3 and lower is 2.
			upper = (int)(length / 2d) + (length - (int)(length / 2d) * 2);
			lower = (int)(length / 2d);
			switch (upper) {
			case 1: label = Convert.ToString(window.Head + 1); break;
			case 2: label = string.Concat(Convert.ToString(window.Head + 1), StringTable.GetText2(9647), Convert.ToString(window.Head + 3)); break;
			default:
				// With Head 0 and Index 4, upper is 3 and lower is 2, so count is 5 and the label
				// lists rows 1, 3 and 5.
				count = (upper == lower) ? window.Index : window.Index + 1;
				label = string.Concat(Convert.ToString(window.Head + 1), StringTable.GetText2(9647), Convert.ToString(window.Head + 3), StringTable.GetText2(102681), count.ToString());
				break; }
			record.Label = label;
			record.Channel = list[window.Head].Channel;
			record.Separator = window.Flags[0];
			// Joins the first and third labels only for a span of 3 or more when they differ and
			// the third has no marker.
			if (span < 3 || window.Labels[0] == window.Labels[2] || window.Labels[2].IndexOf(StringTable.GetText2(102677)) > -1) record.FirstChannel = list[window.Head].Label;
			else record.FirstChannel = string.Concat(window.Labels[0], '/', window.Labels[2]);
			if (span >= 3 && window.Names[0] != window.Names[2]) record.SecondChannel = string.Concat(window.Names[0], window.Names[2]);
			else record.SecondChannel = window.Names[0];
			for (int j = 0; j <= 3; ++j) {
				record.Muted[j] = list[window.Head].Secondary[j];
			}
			records.Add(record);
		}
		// A second record for the interleaved rows is only built when the span is above 1 and a
		// row follows the head.
		if (span <= 1 || window.Head + 1 >= list.Count)
			return;

		// This record builds its names and labels from odd slots 1 and 3, and it combines them
		// only for span 4.
		record = new ChannelRecord();
		switch (lower) {
		case 1:
			label = Convert.ToString(window.Head + 2); break;
		case 2:
			label = string.Concat(Convert.ToString(window.Head + 2), StringTable.GetText2(9647), Convert.ToString(window.Head + 4)); break;
		default:
			// With Head 0 and Index 5 (length 6), count is 6, so the label lists rows 2, 4 and 6.
			count = (upper == lower) ? window.Index + 1 : window.Index;
			label = string.Concat(Convert.ToString(window.Head + 2), StringTable.GetText2(9647), Convert.ToString(window.Head + 4), StringTable.GetText2(102681), count.ToString());
			break; }
		record.Label = label;
		record.Channel = list[window.Head + 1].Channel;
		record.Separator = window.Flags[1];
		if (span <= 3 || window.Labels[1] == window.Labels[3] || window.Labels[3].IndexOf(StringTable.GetText2(102677)) > -1) record.FirstChannel = list[window.Head + 1].Label;
		else record.FirstChannel = string.Concat(window.Labels[1], '/', window.Labels[3]);
		if (span <= 3 || window.Names[1] == window.Names[3]) record.SecondChannel = window.Names[1];
		else record.SecondChannel = string.Concat(window.Names[1], window.Names[3]);
		for (int i = 0; i <= 3; ++i) {
			record.Muted[i] = list[window.Head + 1].Secondary[i];
		}
		records.Add(record);
	}

	private void CollectRouteLabels(NodeList list, ArrayList records) {
		int index = 0;
		int span = 0;
		int offset = 0;
		SegmentWindow window = new SegmentWindow();
		// Fills the window from row 0 before the loop, so Head and span exist for the first offset
		// calculation.
		FillSegmentWindow(index, list, ref span, window);
		do {
			// Only rows with all eight flags set and no marker in their label can extend a run.
			if (list[index].Secondary[0] && list[index].Secondary[1] && list[index].Secondary[2] && list[index].Secondary[3]
				&& list[index].Primary[0] && list[index].Primary[1] && list[index].Primary[2] && list[index].Primary[3]
				&& list[index].Label.IndexOf(StringTable.GetText2(102671)) <= -1 && list[index].Label.IndexOf(StringTable.GetText2(102677)) <= -1) {
				if (window.Names[0] == StringTable.GetText2(2013)) {
					FillSegmentWindow(index, list, ref span, window);
				} else {
					if (index + 1 != window.Head)
						offset = index + 1 - window.Head - (int)((double)(index + 1 - window.Head) / (double)span) * span;
					else offset = 0;
					if (index + 1 < list.Count && list[index + 1].Code == window.Names[offset] && list[index + 1].Side == window.Flags[offset]) {
						index++;
					} else {
						// A mismatch closes the run at the current row and starts a new window at
						// the next one.
						AppendRouteLabels(index, window, span, list, records);
						index++;
						window.Clear();
						FillSegmentWindow(index, list, ref span, window);
						// If the row after the new start lacks any Secondary flag, the new start
						// row is recorded alone with span 1 and skipped.
						if (index + 1 < list.Count && !(list[index + 1].Secondary[0] && list[index + 1].Secondary[1] && list[index + 1].Secondary[2] && list[index + 1].Secondary[3])) {
							span = 1;
							AppendRouteLabels(index, window, span, list, records);
							index++;
							window.Clear();
							FillSegmentWindow(index, list, ref span, window);
						}
					}
				}
			} else {
				// A row that cannot join a run first closes any open run at the previous row. It
				// is then recorded alone with span 1.
				if (window.Head != index) {
					if (list[index].Label.IndexOf(StringTable.GetText2(102677)) > -1 || list[index].Code != "" || list[index].Code != StringTable.GetText2(10196)) {
						AppendRouteLabels(index - 1, window, span, list, records);
						window.Clear();
						FillSegmentWindow(index, list, ref span, window);
					}
				}
				span = 1;
				AppendRouteLabels(index, window, span, list, records);
				index++;
				window.Clear();
				FillSegmentWindow(index, list, ref span, window);
			}
			// The walk ends at the list end or at the first row whose Slot is not positive.
			if (index >= list.Count)
				return;
		} while (list[index].Slot > 0);
	}
}
