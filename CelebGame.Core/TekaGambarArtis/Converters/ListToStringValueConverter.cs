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
            int max = 0;
            switch ((string)parameter)
            {
                case "one":
                    max = 0;
                    break;
                case "two":
                    max = 1;
                    break;
                case "three":
                    max = 2;
                    break;
                case "four":
                    max = 3;
                    break;
                case "five":
                    max = 4;
                    break;
                case "six":
                    max = 5;
                    break;
                case "seven":
                    max = 6;
                    break;
                case "eight":
                    max = 7;
                    break;
                case "nine":
                    max = 8;
                    break;
                case "ten":
                    max = 9;
                    break;
                case "eleven":
                    max = 10;
                    break;
                case "twelve":
                    max = 11;
                    break;
                case "thirdteen":
                    max = 12;
                    break;
                case "fourteen":
                    max = 13;
                    break;
                case "fifteen":
                    max = 14;
                    break;
                case "sixteen":
                    max = 15;
                    break;
                case "seventeen":
                    max = 16;
                    break;
                case "eighteen":
                    max = 17;
                    break;
                case "nineteen":
                    max = 18;
                    break;
                case "twenty":
                    max = 19;
                    break;
                default:
                    break;
            }
            return value[max];
        }
    }
}
