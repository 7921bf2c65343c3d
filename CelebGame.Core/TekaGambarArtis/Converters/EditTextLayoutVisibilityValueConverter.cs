/*
 * Maps an int to a visibility using a string parameter: with "two" the view is visible for values
 * 1 or 2, with "three" only for 2, and every other value or parameter gives Gone. For example,
 * value 1 with "three" is Gone.
 */
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;
using System;
using System.Globalization;

namespace TekaGambarArtis.Converters
{
    public class EditTextLayoutVisibilityValueConverter : MvxBaseVisibilityValueConverter<int>
    {
        protected override MvxVisibility Convert(int value, object parameter, CultureInfo culture)
        {
            string parm = (string)parameter;
            if (parm == "two")
            {
                if (value == 1 || value == 2)
                {
                    return MvxVisibility.Visible;
                }
            }

            if (parm == "three")
            {
                if (value == 2)
                {
                    return MvxVisibility.Visible;
                }
            }

            return MvxVisibility.Gone;
        }
    }
}
