/*
 * Sorts any IList in place with a recursive quicksort, ordered by a caller-supplied comparison
 * that returns negative, zero or positive. Sort hands the whole index range to QuickSort, which
 * splits it with Partition and recurses on both sides.
 */
using System;
using System.Collections.Generic;

public static class ListSorter<T>
{
    public static void Sort(IList<T> array, Func<T, T, int> sorter)
    {
        // An empty list gives right = -1, so QuickSort returns at once.
        QuickSort(0, array.Count - 1, array, sorter);
    }
    private static void QuickSort(int left, int right, IList<T> array, Func<T, T, int> sorter)
    {
        if (right <= left)
            return;
        int middle = Partition(left, right, array, sorter);

        if (middle > left)
        {
            QuickSort(left, middle, array, sorter);
        }
        if (middle < right)
        {
            QuickSort(middle + 1, right, array, sorter);
        }
    }

    private static int Partition(int left, int right, IList<T> array, Func<T, T, int> sorter)
    {
        // Hoare scheme with the first element as pivot: for [3,1,2] the scans stop at 0 and 2 and
        // swap to [2,1,3], then cross and return 1, so QuickSort recurses on [0,1] and [2,2].
        int next = right + 1;
        int initial = left - 1;

        T pivot = array[left];
        do
        {
            do
            {
                initial++;
            } while (sorter(array[initial], pivot) < 0);
            do
            {
                next--;
            } while (sorter(array[next], pivot) > 0);
            if (next <= initial)
            {
                return next;
            }
            else
            {
                T tmp = array[initial];
                array[initial] = array[next];
                array[next] = tmp;
            }
        } while (true);
    }
}
