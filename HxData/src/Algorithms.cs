/*
 * Exposes one shared settings object through a static property, and sorts any indexable list in
 * place with a recursive quicksort driven by a caller-supplied comparison. Nothing is allocated
 * for the sort beyond one swap slot and the recursion stack.
 */
using System;
using System.Collections.Generic;

public class SettingsHolder
{
	public static System.Configuration.ApplicationSettingsBase Settings
	{
		get
		{
			return IxdeTec.Properties.Settings.Instance;
		}
	}
}

public static class ListSorter<T>
{
	#region Sorting Methods

	public static void Sort(IList<T> list, Func<T, T, int> comparer)
	{
		Sort(0, list.Count - 1, list, comparer);
	}

	private static void Sort(int lo, int hi, IList<T> list, Func<T, T, int> comparer)
	{
		if (hi <= lo)
		{
			return;
		}
		int num = Partition(lo, hi, list, comparer);
		if (num > lo)
		{
			Sort(lo, num, list, comparer);
		}
		if (num < hi)
		{
			Sort(num + 1, hi, list, comparer);
		}
	}

	/// <summary>
	/// Hoare partition around the first element. It returns num so that [lo, num] holds no item
	/// above the pivot and [num+1, hi] none below. For [3,1,2], one swap gives [2,1,3] and it
	/// returns 1. The pivot bounds both scans, so neither index leaves the range.
	/// </summary>
	private static int Partition(int lo, int hi, IList<T> list, Func<T, T, int> comparer)
	{
		int num = hi + 1;
		T val = list[lo];
		--lo;
		while (true)
		{
			T temp;
			--num;
			while (comparer(list[num], val) > 0)
			{
				--num;
			}
			++lo;
			while (comparer(list[lo], val) < 0)
			{
				++lo;
			}
			if (lo >= num)
			{
				return num;
			}
			temp = list[lo];
			list[lo] = list[num];
			list[num] = temp;
		}
	}

	#endregion
}
