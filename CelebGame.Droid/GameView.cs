/*
 * Runs the guessing screen: it shows a question image, builds one row of letter slots per word of
 * the current answer and lets the player fill the slots from sixteen letter tiles. Slots, tiles
 * and the view model's UserAnswer string stay in step: slot i shows character i of UserAnswer, a
 * space marks an empty slot, and slotTiles[i] is the tile that filled it. Filling the last slot
 * checks the answer. A correct answer pays coins and loads the next question. A wrong one clears
 * every slot that a hint did not fill. Hints cost coins, and coins come from a timer service,
 * shares and in-app billing.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Views;
using CelebGame.Core.Services;
using CelebGame.Core.ViewModels;
using CelebGame.Droid.Services;
using Xamarin.InAppBilling;

namespace CelebGame.Droid
{
	[Activity(
		Theme="@android:style/Theme.NoTitleBar",
		ScreenOrientation=ScreenOrientation.Landscape,
		ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard
		| Android.Content.PM.ConfigChanges.KeyboardHidden
		| Android.Content.PM.ConfigChanges.Orientation)]
	public class GameView : MvxActivity
	{
		/// <summary>
		/// Tiles are found by the layout ids tile1 up to tile16, so this must match how many the
		/// layout has.
		/// </summary>
		const int tileCount = 16;
		ISoundManager soundManager;
		MiscHelpers helpers = new MiscHelpers();
		ViewGroup layout;
		CustomFont customFont;
		ImageView imageQuestion;
		TextView textTimer;
		/// <summary>
		/// Registered only between OnResume and OnPause, for FreeCoinService's broadcast action.
		/// </summary>
		FreeCoinReceiver freeCoinReceiver = new FreeCoinReceiver();
		InAppBillingServiceConnection billing;
		List<TextView> tiles = new List<TextView>();
		List<EditText> slots = new List<EditText>();
		//the tile each slot's letter came from; exposed letters keep theirs when an answer is wrong
		TextView[] slotTiles;
		/// <summary>
		/// True for a slot filled by a paid hint; checkAnswer leaves those letters in place after a
		/// wrong answer.
		/// </summary>
		bool[] exposed;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.GameView);
			soundManager = Mvx.Resolve<ISoundManager>();

			layout = FindViewById<ViewGroup>(Resource.Id.gameViewGroup);
			customFont = new CustomFont(this);
			imageQuestion = FindViewById<ImageView>(Resource.Id.imageQuestion);
			for (int i = 1; i <= tileCount; i++)
			{
				TextView tile = FindViewById<TextView>(Resources.GetIdentifier("tile" + i, "id", PackageName));
				tile.Click += tileClick;
				tiles.Add(tile);
			}

			FindViewById<Button>(Resource.Id.btnReset).Click += (sender, e) => ViewModel.Reset();
			FindViewById<Button>(Resource.Id.btnExposeLetter).Click += exposeALetterClick;
			FindViewById<Button>(Resource.Id.btnRemoveLetters).Click += removeLettersClick;
			FindViewById<Button>(Resource.Id.btnSolveQuestion).Click += solveQuestionClick;

			textTimer = FindViewById<TextView>(Resource.Id.textTimer);
			FindViewById<Button>(Resource.Id.btnFreeCoins).Click += freeCoinsClick;
			FindViewById<Button>(Resource.Id.btnShare).Click += shareClick;
			// Each lambda reads the pack size when the button is clicked, not when it is wired.
			FindViewById<Button>(Resource.Id.btnCoins1).Click += (sender, e) => buyCoins(ViewModel.CoinsForSale1);
			FindViewById<Button>(Resource.Id.btnCoins2).Click += (sender, e) => buyCoins(ViewModel.CoinsForSale2);
			FindViewById<Button>(Resource.Id.btnCoins3).Click += (sender, e) => buyCoins(ViewModel.CoinsForSale3);
			FindViewById<Button>(Resource.Id.btnCoins4).Click += (sender, e) => buyCoins(ViewModel.CoinsForSale4);

			billing = new InAppBillingServiceConnection(this);
			// A successful purchase adds the coins named in the product id; a failure only shows a
			// toast.
			billing.OnProductPurchased += productPurchased;
			billing.OnPurchaseFailed += (productId) => Toast.MakeText(this, "The purchase did not go through", ToastLength.Short).Show();

			// loadQuestion is async void, so OnCreate may return at its first await, before the
			// image is set and the slots are built.
			loadQuestion();
		}

		protected override void OnResume()
		{
			base.OnResume();
			RegisterReceiver(freeCoinReceiver, new IntentFilter(FreeCoinService.INTENTSTRING));
		}

		protected override void OnPause()
		{
			base.OnPause();
			UnregisterReceiver(freeCoinReceiver);
		}

		public override void OnBackPressed()
		{
			// base.OnBackPressed is not called, so the activity is not finished by default;
			// leaving is up to ViewModel.Back.
			soundManager.PlaySound("back");
			ViewModel.Back();
		}

		//the countdown of FreeCoinService; at 0 the free coins are given
		public void UpdateTimer(int seconds)
		{
			// Negative seconds show as zero, and hours print as a whole number that can pass 23:
			// 3725 seconds give "1:02:05", and 90000 give "25:00:00".
			TimeSpan timeLeft = TimeSpan.FromSeconds(Math.Max(seconds, 0));
			textTimer.Text = string.Format("{0}:{1:mm\\:ss}", (int)timeLeft.TotalHours, timeLeft);

			if (seconds <= 0)
			{
				ViewModel.UserCoins += ViewModel.FreeCoins;
				soundManager.PlaySound("freecoins");
				// Clearing the flag lets the free-coins button start the service again.
				ViewModel.IsFreeCoinsButtonClicked = false;
			}
		}

		private void freeCoinsClick(object sender, EventArgs e)
		{
			// The flag stops a second tap from starting the service while a countdown is under
			// way.
			if (!ViewModel.IsFreeCoinsButtonClicked)
			{
				ViewModel.IsFreeCoinsButtonClicked = true;
				StartService(new Intent(this, typeof(FreeCoinService)));
			}
		}

		//product ids are "coins" and the pack's coins
		private void buyCoins(int coins)
		{
			IInAppPurchase purchase = Mvx.Resolve<IInAppPurchase>();
			// A pack of 100 coins gives "coins100", and productPurchased parses the number back
			// from that id.
			purchase.ProductId = "coins" + coins;
			billing.BuyProduct(purchase.ProductId);
		}

		private void productPurchased(string productId)
		{
			// Strips the "coins" prefix, so "coins100" adds 100 to PurchasedCoins, which is kept
			// apart from UserCoins.
			ViewModel.PurchasedCoins += int.Parse(productId.Substring("coins".Length));
		}

		private void shareClick(object sender, EventArgs e)
		{
			Intent share = new Intent(Intent.ActionSend);
			share.SetType("text/plain");
			share.PutExtra(Intent.ExtraText, "Can you guess the word? http://play.google.com/store/apps/details?id=" + PackageName);
			StartActivity(share);

			// The count rises on every share, but the reward is paid only while the count is at
			// most ShareCount: with ShareCount 3, the fourth share pays nothing. The reward does
			// not wait for anything to be sent, since StartActivity returns at once.
			ViewModel.ShareCountSetting++;
			if (ViewModel.ShareCountSetting <= Mvx.Resolve<IGameHelper>().ShareCount)
			{
				ViewModel.UserCoins += ViewModel.FreeCoinsForShare;
			}
		}

		private async void loadQuestion()
		{
			string drawable = ViewModel.GetDrawableString();

			//no more questions: the next level is allowed now
			if (drawable == null)
			{
				ViewModel.Back();
				return;
			}

			// The drawable is looked up by name at run time, so the name from the view model must
			// match a drawable resource in the package.
			int resId = Resources.GetIdentifier(drawable, "drawable", PackageName);
			BitmapFactory.Options options = await helpers.GetBitmapOptionsOfImageAsync(resId);
			// The options read first are passed on, and the bitmap is scaled for the image view's
			// size at this moment.
			Bitmap bitmap = await helpers.LoadScaledDownBitmapForDisplayAsync(options, resId, imageQuestion.Width, imageQuestion.Height);
			imageQuestion.SetImageBitmap(bitmap);

			createAnswerSlots();
			// Every tile is shown again, because answers, hints and letter removal on the last
			// question hid some of them.
			foreach (TextView tile in tiles)
			{
				tile.Visibility = ViewStates.Visible;
			}

			// The font is set after the slots are created, so the layout it is given already holds
			// them.
			customFont.SetFont(layout);
		}

		//one row per word, one slot per letter
		private void createAnswerSlots()
		{
			// At most three words get rows. Rows past the last word are emptied, and words past
			// the third get none. Words "AB" and "CDE" give 2 and 3 slots, 5 in all.
			int[] rows = { Resource.Id.layoutAnswer1, Resource.Id.layoutAnswer2, Resource.Id.layoutAnswer3 };
			slots.Clear();
			for (int i = 0; i < rows.Length; i++)
			{
				ViewGroup row = FindViewById<ViewGroup>(rows[i]);
				row.RemoveAllViews();
				if (i < ViewModel.CurrentAnswer.Count)
				{
					// One slot per character; the slot's text is filled from UserAnswer in
					// updateSlots, not from this character.
					foreach (char letter in ViewModel.CurrentAnswer[i])
					{
						EditText slot = new EditText(this);
						row.AddView(slot);
						slots.Add(slot);
					}
				}
			}
			// Both arrays are sized to the new slot count and start empty, so tiles and hints from
			// the last question do not carry over.
			slotTiles = new TextView[slots.Count];
			exposed = new bool[slots.Count];
			updateSlots();
		}

		private void updateSlots()
		{
			for (int i = 0; i < slots.Count; i++)
			{
				// UserAnswer must be at least as long as the slot count; Trim turns a space into
				// an empty slot.
				slots[i].Text = ViewModel.UserAnswer[i].ToString().Trim();
			}
		}

		/// <summary>
		/// UserAnswer is a string, so it is rebuilt with one character replaced. Only the first
		/// character of letter is used, and the tile is hidden after it is recorded for the slot.
		/// </summary>
		private void setLetter(int index, string letter, TextView tile)
		{
			StringBuilder answer = new StringBuilder(ViewModel.UserAnswer);
			answer[index] = letter[0];
			ViewModel.UserAnswer = answer.ToString();
			slotTiles[index] = tile;
			tile.Visibility = ViewStates.Invisible;
		}

		private void tileClick(object sender, EventArgs e)
		{
			TextView tile = (TextView)sender;
			string letter = tile.Text;
			soundManager.PlaySound("click");

			// Once a hint has been armed, the next tile tap chooses the letter to expose instead
			// of making a guess.
			if (ViewModel.IsHintClicked)
			{
				exposeLetter(tile, letter);
				return;
			}

			// The first space is the first empty slot, so slots fill left to right across the
			// words; when no slot is empty, the tap does nothing.
			int index = ViewModel.UserAnswer.IndexOf(' ');
			if (index < 0)
			{
				return;
			}

			setLetter(index, letter, tile);
			updateSlots();

			// The answer is checked only when this tap filled the last empty slot.
			if (ViewModel.UserAnswer.IndexOf(' ') < 0)
			{
				checkAnswer();
			}
		}

		private void checkAnswer()
		{
			if (ViewModel.CheckAnswer())
			{
				soundManager.PlaySound("correct");
				ViewModel.UserCoins += ViewModel.AwardedCoins;
				// QuestionNo is raised before loadQuestion, so the view model hands out the next
				// question.
				ViewModel.QuestionNo++;
				loadQuestion();
			}
			else
			{
				soundManager.PlaySound("wrong");
				ViewModel.IsWrongAnswer = true;

				//the player's letters go back to their tiles
				StringBuilder answer = new StringBuilder(ViewModel.UserAnswer);
				// Each slot a tile filled becomes a space again and its tile reappears; hinted
				// slots stay. Slots A, B, C with B exposed turn a wrong "ABC" into " B ".
				for (int i = 0; i < slotTiles.Length; i++)
				{
					if (!exposed[i])
					{
						slotTiles[i].Visibility = ViewStates.Visible;
						answer[i] = ' ';
					}
				}
				ViewModel.UserAnswer = answer.ToString();
				updateSlots();
			}
		}

		private bool hasCoins(int coins)
		{
			// TotalCoins is compared, so purchased coins count toward the cost as well as earned
			// ones.
			if (ViewModel.TotalCoins < coins)
			{
				Toast.MakeText(this, "Not enough coins", ToastLength.Short).Show();
				return false;
			}
			return true;
		}

		//paid from the earned coins first, then the purchased ones
		private bool payCoins(int coins)
		{
			if (!hasCoins(coins))
			{
				return false;
			}

			// A cost of 10 with 4 earned coins takes 4 from UserCoins and 6 from PurchasedCoins;
			// hasCoins has already made sure the total covers it.
			int userCoins = Math.Min(coins, ViewModel.UserCoins);
			ViewModel.UserCoins -= userCoins;
			ViewModel.PurchasedCoins -= coins - userCoins;
			return true;
		}

		private void exposeALetterClick(object sender, EventArgs e)
		{
			// This only checks the balance. Coins are taken in exposeLetter once a tile is chosen.
			if (hasCoins(ViewModel.ExposeALetterCoins))
			{
				ViewModel.IsHintClicked = true;
			}
		}

		//the letter goes to its place in the answer, where a wrong answer leaves it
		private void exposeLetter(TextView tile, string letter)
		{
			// The letter is checked first, so a tile whose letter is not in the answer costs
			// nothing and leaves the hint armed for another tap.
			if (!ViewModel.CheckLetterInAnswer(letter) || !payCoins(ViewModel.ExposeALetterCoins))
			{
				return;
			}

			int index = ViewModel.GetLetterIndexInAnswer(letter);
			// If another tile already filled that slot, that tile is shown again before this one
			// takes its place.
			if (slotTiles[index] != null)
			{
				slotTiles[index].Visibility = ViewStates.Visible;
			}
			setLetter(index, letter, tile);
			// Marking the slot keeps the letter through a later wrong answer.
			exposed[index] = true;
			ViewModel.IsHintClicked = false;
			updateSlots();

			if (ViewModel.UserAnswer.IndexOf(' ') < 0)
			{
				checkAnswer();
			}
		}

		private void removeLettersClick(object sender, EventArgs e)
		{
			// While LettersRemoved is set, a second use is refused before any coins are taken.
			if (ViewModel.LettersRemoved || !payCoins(ViewModel.RemoveLettersCoins))
			{
				return;
			}

			ViewModel.LettersRemoved = true;
			// The words joined without spaces give the view model the answer's letters, and
			// HideTextView then decides tile by tile which ones to hide.
			ViewModel.AnswerRemoveLetters = string.Join("", ViewModel.CurrentAnswer);
			foreach (TextView tile in tiles)
			{
				if (ViewModel.HideTextView(tile.Text))
				{
					tile.Visibility = ViewStates.Invisible;
				}
			}
		}

		private void solveQuestionClick(object sender, EventArgs e)
		{
			if (!payCoins(ViewModel.SolveQuestionCoins))
			{
				return;
			}

			// The whole answer is written into UserAnswer at once, and checkAnswer then runs just
			// as after the last tile tap.
			ViewModel.UserAnswer = string.Join("", ViewModel.CurrentAnswer);
			updateSlots();
			checkAnswer();
		}

		public new GameViewModel ViewModel
		{
			// The cast throws if this activity was given a view model of another type.
			get { return (GameViewModel) base.ViewModel; }
		}
	}
}
