/*
 * Shuffles any IList in place, moving each item at most once from the end down, with one Random
 * shared by every call.
 */
using System;
using System.Collections.Generic;

namespace CelebGame.Core
{
    public static class ListExtensions
    {
        private static Random rand = new Random();

        //Fisher-Yates shuffle, in place
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                // j runs from 0 to i inclusive, so an item may stay where it is; lists of 0 or 1
                // items are left unchanged.
                int j = rand.Next(i + 1);
                T value = list[i];
                list[i] = list[j];
                list[j] = value;
            }
        }
    }
}
