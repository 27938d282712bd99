using System;
using System.Collections.Generic;

/// <summary>
/// helper for sort methods
/// </summary>
public class SortHelper
{
    /// <summary>
    /// compare method used for sorting
    /// </summary>
    public delegate int Comparer(object A, object B);


    /// <summary>
    /// sort List
    /// </summary>
    public static List<object> SortList(List<object> list, Comparer comparer)
    {
        // Sorts in place and returns the same list, so callers see the list reordered.
        list.Sort(new CompareImpl(comparer));
        return list;
    }

    /// <summary>
    /// sort ArrayList
    /// </summary>
    public static System.Collections.ArrayList SortArrayList(System.Collections.ArrayList array, Comparer comparer)
    {
        array.Sort(new CompareArrayImpl(comparer));
        return array;
    }


    /// <summary>
    /// sort Array
    /// </summary>
    public static System.Array SortArray(System.Array array, Comparer comparer)
    {
        // Sorts in place. A multi-dimensional array throws.
        System.Array.Sort(array, new CompareArrayImpl(comparer));
        return array;
    }



    /// <summary>
    /// comparer
    /// </summary>
    public class CompareImpl : IComparer<object>
    {

        public Comparer comparer;

        public CompareImpl(Comparer comparer)
        {
            this.comparer = comparer;
        }

        /// <summary>
        /// Passes through the delegate's result: negative means x sorts first, 0 means equal,
        /// positive means y sorts first. The order must be consistent, or Sort may throw or give an
        /// undefined order.
        /// </summary>
        public int Compare(object x, object y)
        {
            return comparer(x, y);
        }
    }

    /// <summary>
    /// comparer
    /// </summary>
    public class CompareArrayImpl : System.Collections.IComparer
    {

        public Comparer comparer;

        public CompareArrayImpl(Comparer comparer)
        {
            this.comparer = comparer;
        }

        /// <summary>
        /// Same contract as CompareImpl, for the non-generic sorts used by ArrayList and Array.
        /// </summary>
        public int Compare(object x, object y)
        {
            return comparer(x, y);
        }

    }
}
