/*
 * Picks one entry from a list of strings for display, using a binding parameter that names a
 * position. "one" selects index 0, "two" index 1, and so on up to "twenty" for index 19, with
 * "thirdteen" as the spelling that selects index 12. A view can bind the same list several times,
 * each binding with a different parameter, to show each entry in its own field.
 */
using Cirrious.CrossCore.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TekaGambarArtis.Converters
{
    public class ListToStringValueConverter : MvxValueConverter<List<string>, string>
    {
        protected override string Convert(List<string> value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // Any parameter not listed below, including null, leaves the index at 0, so the first
            // entry is returned.
            int index = 0;
            switch ((string)parameter)
            {
                case "one":
                    index = 0;
                    break;
                case "two":
                    index = 1;
                    break;
                case "three":
                    index = 2;
                    break;
                case "four":
                    index = 3;
                    break;
                case "five":
                    index = 4;
                    break;
                case "six":
                    index = 5;
                    break;
                case "seven":
                    index = 6;
                    break;
                case "eight":
                    index = 7;
                    break;
                case "nine":
                    index = 8;
                    break;
                case "ten":
                    index = 9;
                    break;
                case "eleven":
                    index = 10;
                    break;
                case "twelve":
                    index = 11;
                    break;
                case "thirdteen":
                    index = 12;
                    break;
                case "fourteen":
                    index = 13;
                    break;
                case "fifteen":
                    index = 14;
                    break;
                case "sixteen":
                    index = 15;
                    break;
                case "seventeen":
                    index = 16;
                    break;
                case "eighteen":
                    index = 17;
                    break;
                case "nineteen":
                    index = 18;
                    break;
                case "twenty":
                    index = 19;
                    break;
                default:
                    break;
            }
            // No bounds check is made: if the list has fewer entries than the chosen index needs,
            // List indexing throws ArgumentOutOfRangeException. A null list throws
            // NullReferenceException.
            return value[index];
        }
    }
}
