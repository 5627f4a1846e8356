/*
 * Searches a LinkedList<T> forward or backward from a given node, never matching that node itself,
 * and returns the first node whose value equals the given one under the default comparer. A null
 * start node falls back to the list's own Find or FindLast.
 */
using System.Runtime.CompilerServices;

namespace System.Collections.Generic
{
    public static class LinkedListExtensions
    {
        /// <summary>
        /// Finds the next node that contains the specified value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LinkedListNode<T> FindNext<T>(this LinkedList<T> list, LinkedListNode<T> node, T value)
        {
            if (node == null)
                return list.Find(value);

            // A node from another list, or one already removed (its List is null), throws instead
            // of being searched.
            if (list != node.List)
                throw new ArgumentException(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(146));

            var comparer = EqualityComparer<T>.Default;

            // Stepping before the first test skips the start node, so passing each result back in
            // visits every match in turn.
            node = node.Next;
            while (node != null)
            {
                // For a null value, only nodes holding null match.
                if (value != null)
                {
                    if (comparer.Equals(node.Value, value))
                        return node;
                }
                else if (node.Value == null)
                {
                    return node;
                }

                node = node.Next;
            }
            // Null also results when the start node is the last one.
            return null;
        }
        /// <summary>
        /// Finds the previous node that contains the specified value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LinkedListNode<T> FindPrevious<T>(this LinkedList<T> list, LinkedListNode<T> node, T value)
        {
            if (node == null)
                return list.FindLast(value);

            if (list != node.List)
                throw new ArgumentException(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(232));

            var comparer = EqualityComparer<T>.Default;

            // Mirrors FindNext, walking toward the head instead.
            node = node.Previous;
            while (node != null)
            {
                if (value != null)
                {
                    if (comparer.Equals(node.Value, value))
                        return node;
                }
                else if (node.Value == null)
                {
                    return node;
                }
                node = node.Previous;
            }
            return null;
        }
    }
}
