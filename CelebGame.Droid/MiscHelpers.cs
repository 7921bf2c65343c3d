/*
 * Registers the game's sound resources with the sound manager and decodes drawable resources at
 * reduced size. Image loading takes two calls in order: the first reads only the bounds into an
 * options object, and the second passes that same object back to decode with a power-of-two sample
 * size computed from those bounds and the requested size.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Hardware;
using Android.Media;
using Android.Graphics;

using CelebGame.Core.Services;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;

using Cirrious.MvvmCross.ViewModels;

namespace CelebGame.Droid
{
	public class MiscHelpers
	{
		public MiscHelpers ()
		{
		}

		protected Activity CurrentActivity
		{
			// Resolves the current top activity on each access, so resources come from whichever
			// activity is in front when decoding runs.
			get { return Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;}
		}

		public void LoadAllSounds ()
		{
			// Keys are the names callers play sounds by, each mapped to a raw resource id; a
			// repeated key would make Add throw.
			var sounds = new Dictionary<string, int> ();
			sounds.Add ("click", Resource.Raw.click);
			sounds.Add ("correct", Resource.Raw.correct);
			sounds.Add ("wrong", Resource.Raw.wrong);
			sounds.Add ("swish", Resource.Raw.swish);
			sounds.Add ("back", Resource.Raw.back);
			sounds.Add ("start", Resource.Raw.start);
            sounds.Add ("angelic", Resource.Raw.angelic);
            sounds.Add ("freecoins", Resource.Raw.freecoins);
            sounds.Add ("ting", Resource.Raw.ting);

            Mvx.Resolve<ISoundManager>().LoadAllSounds (sounds);
		}

	    public async Task<BitmapFactory.Options> GetBitmapOptionsOfImageAsync(int resId)
	    {
	        // First decode with inJustDecodeBounds=true to check dimensions
	        BitmapFactory.Options options = new BitmapFactory.Options();
	        options.InJustDecodeBounds = true;
	        // With InJustDecodeBounds set, the decode allocates no pixels and only fills OutWidth
	        // and OutHeight.
	        await BitmapFactory.DecodeResourceAsync(CurrentActivity.Resources, resId, options);

            return options;
	    }

        private int calculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            float height = options.OutHeight;
            float width = options.OutWidth;
            double inSampleSize = 1D;

            // An image already within the requested size keeps a sample size of 1 and decodes at
            // full size.
            if (height > reqHeight || width > reqWidth)
            {

                int halfHeight = (int)(height / 2);
                int halfWidth = (int)(width / 2);

                // Calculate the largest inSampleSize value that is a power of 2 and keeps both
                // height and width larger than the requested height and width.
                while ((halfHeight / inSampleSize) > reqHeight && (halfWidth / inSampleSize) > reqWidth)
                {
                    inSampleSize *= 2;
                }
            }

            Mvx.Trace("InSampleSize {0}", (int)inSampleSize);
            return (int)inSampleSize;
        }

        public async Task<Bitmap> LoadScaledDownBitmapForDisplayAsync(BitmapFactory.Options options, int resId, int reqWidth, int reqHeight)
	    {
	        // Calculate inSampleSize
	        options.InSampleSize = calculateInSampleSize(options, reqWidth, reqHeight);

	        // Decode bitmap with inSampleSize set
	        options.InJustDecodeBounds = false;

	        return await BitmapFactory.DecodeResourceAsync(CurrentActivity.Resources, resId, options);
	    }

	}
}
