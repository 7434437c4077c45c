/*
 * Helper methods that replace an array, through a ref parameter, with a newly allocated copy that
 * has an element added, inserted or removed, or a new length. The caller's variable then points at
 * the new array, while any other reference to the old array keeps its old contents.
 */
namespace Briletro
{
    public static class ArrayExtension
    {
        public static void Add<T>(ref T[] src, T item)
        {
            T[] tempArray = new T[src.Length + 1];

            System.Array.Copy(src, 0, tempArray, 0, src.Length);
            tempArray[src.Length] = item;
            src = tempArray;
        }


        public static void RemoveAt<T>(ref T[] src, int index)
        {
            T[] tempArray = new T[src.Length - 1];

            if (index > 0)
                System.Array.Copy(src, 0, tempArray, 0, index);
            if ((tempArray.Length - index) > 0)
                System.Array.Copy(src, index + 1, tempArray, index, tempArray.Length - index);
            src = tempArray;
        }

        public static void RemoveRange<T>(ref T[] src, int index, int count)
        {
            // Example: [a,b,c,d,e] with index 1 and count 2 gives a length-3 array. The first copy
            // takes a, and the second starts at source index 3 and takes d and e, giving [a,d,e].
            T[] tempArray = new T[src.Length - count];
            if (index > 0)
                System.Array.Copy(src, 0, tempArray, 0, index);
            if ((tempArray.Length - index) > 0)
                System.Array.Copy(src, index + count, tempArray, index, tempArray.Length - index);
            src = tempArray;
        }


        public static void Insert<T>(ref T[] src, int index, T item)
        {
            T[] tempArray = new T[src.Length + 1];
            if (index > 0)
                System.Array.Copy(src, 0, tempArray, 0, index);
            // An index equal to src.Length appends, because this copy then moves zero elements.
            System.Array.Copy(src, index, tempArray, index + 1, src.Length - index);
            tempArray[index] = item;
            src = tempArray;
        }


        public static void Resize<T>(ref T[] src, int newSize)
        {
            if (src.Length != newSize)
            {
                T[] tempArray = new T[newSize];
                System.Array.Copy(src, 0, tempArray, 0, (src.Length > newSize) ? newSize : src.Length);
                src = tempArray;
            }
        }
    }
}
