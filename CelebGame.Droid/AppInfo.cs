using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Mail = Android.Content.Intent;
using Android.Net;
using Uri = Android.Net.Uri;
using CelebGame.Core.Services;

namespace CelebGame.Droid
{
	public class AppInfo : IAppInfo
	{
		private PackageInfo packageInfo;
        private ApplicationInfo applicationInfo;
        private Context context;

        public AppInfo(Context context)
		{
            this.context = context;
			// Flags 0 asks for no extra package details; only the package name and version name
			// are used from it.
			packageInfo = context.PackageManager.GetPackageInfo(context.PackageName,0);
            applicationInfo = context.PackageManager.GetApplicationInfo(context.PackageName, 0);
		}

		public void MoreApps()
		{
			// A market URI throws ActivityNotFoundException when no installed app can handle it,
			// which sends control to the web fallback below.
			try
			{
				Uri uri = Uri.Parse("market://search?q=pub:WeldeNo");
				// Starting an activity from a context that is not an Activity requires the NewTask
				// flag, which is why every intent here except ChangeLog's adds it.
				Intent intent = new Intent(Intent.ActionView, uri);            
				//Need this to work
				intent.AddFlags (ActivityFlags.NewTask);
				// Launch Android Market
				context.StartActivity (intent);
			}
			catch (ActivityNotFoundException e)
			{
				// Android Market is not installed
				Uri uri = Uri.Parse("http://play.google.com/store/search?q=pub:WeldeNo");
				Intent browserIntent = new Intent(Intent.ActionView, uri);            
				//Need this to work
				browserIntent.AddFlags (ActivityFlags.NewTask);
				// Open web browser to Android Market
				context.StartActivity (browserIntent);
			}          
		}

		public void EmailUs()
		{
			// ActionSend with only a recipient and a type lets the user pick the mail app; no
			// subject or body is set.
			Intent email = new Intent (Intent.ActionSend);
			email.AddFlags (ActivityFlags.NewTask);
			email.PutExtra (Intent.ExtraEmail, new string[] {"support@mail.example"});
			email.SetType("plain/text");
			context.StartActivity (email);
		}

		public void RateThisGame()
		{
			try
			{
				// Builds the details page from this app's own package name, so the link follows
				// whatever package id the build carries.
				Uri uri = Uri.Parse("market://details?id=" + packageInfo.PackageName);
				Intent intent = new Intent(Intent.ActionView, uri);            
				//Need this to work
				intent.AddFlags (ActivityFlags.NewTask);
				// Launch Android Market
				context.StartActivity (intent);
			}
			catch (ActivityNotFoundException e)
			{
				// Android Market is not installed
				Uri uri = Uri.Parse("http://play.google.com/store/apps/details?id=" + packageInfo.PackageName);
				Intent browserIntent = new Intent(Intent.ActionView, uri);            
				//Need this to work
				browserIntent.AddFlags (ActivityFlags.NewTask);
				// Open web browser to Android Market
				context.StartActivity (browserIntent);
			}
		}

		public void Facebook()
		{
			Uri uri = Uri.Parse("https://www.facebook.com/WeldeNo");
			Intent browserIntent = new Intent(Intent.ActionView, uri);            
			//Need this to work;
			browserIntent.AddFlags (ActivityFlags.NewTask);
			context.StartActivity (browserIntent);
		}

		public void Twitter()
		{
			Uri uri = Uri.Parse("https://twitter.com/weldeno");
			Intent browserIntent = new Intent(Intent.ActionView, uri);            
			//Need this to work
			browserIntent.AddFlags (ActivityFlags.NewTask);
			context.StartActivity (browserIntent);
		}

		public void Website()
		{
			Uri uri = Uri.Parse("http://www.weldeno.com");
			Intent browserIntent = new Intent(Intent.ActionView, uri);            
			//Need this to work
			browserIntent.AddFlags (ActivityFlags.NewTask);
			context.StartActivity (browserIntent);
		}

		public string CopyrightYear
		{
			get 
			{
				DateTime currentDateTime = DateTime.Now;
				DateTime initialDateTime = new DateTime(2015, 1, 1);
				string currentYearMarker = null;
				//if we are releasing a new update in a different year
				if (currentDateTime.Year > initialDateTime.Year) {
					currentYearMarker = string.Format (" - {0}", currentDateTime.Year.ToString());
				}

				return string.Format("Copyright {0}{1}", initialDateTime.Year.ToString(),currentYearMarker);
			}
		}

		public string AppTitle
		{
			// Returns the app label as declared in the manifest's application entry.
			get { return context.PackageManager.GetApplicationLabel(applicationInfo);}
		}

		public string Version
		{
			// The manifest's version name, not the numeric version code.
			get { return packageInfo.VersionName;}
		}

		public string Publisher
		{
			get { return "WeldeNo.com";}
		}

		public void ChangeLog()
		{
			try
			{
				// Opens the same details page as RateThisGame, with the same web fallback.
				Uri uri = Uri.Parse("market://details?id=" + packageInfo.PackageName);
				Intent intent = new Intent(Intent.ActionView, uri);            
				// Launch Android Market
				context.StartActivity (intent);
			}
			catch (ActivityNotFoundException e)
			{
				// No app store at all, browse to Android Market
				Uri uri = Uri.Parse("http://play.google.com/store/apps/details?id=" + packageInfo.PackageName);
				Intent browserIntent = new Intent(Intent.ActionView, uri);           
				// Open web browser to Android Market
				context.StartActivity (browserIntent);
			}
		}
	}
}
