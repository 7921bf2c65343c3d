/*
 * Exercises a question screen: letter tiles, answer slots, coin spending and moving between
 * questions and levels. Preferences such as QuestionNo, AllowedLevel and coin counts are written
 * before launch, so a test can start at any question with any balance. The helpers read the 16
 * tiles and the first answer row, and spell a word by tapping tiles one letter at a time. A test
 * may call Play twice, which rewrites the preferences and relaunches the app.
 */
using System.Linq;
using Android;
using Android.Views;
using Android.Widget;
using CelebGame.Core.ViewModels;
using Xunit;

namespace CelebGame.Tests
{
    public class GameTests : DeviceTest
    {
        /// <summary>
        /// Tiles are the views tile1 through tile16.
        /// </summary>
        static string[] Tiles => Enumerable.Range(1, 16).Select(i => Device.Find<TextView>("tile" + i).Text).ToArray();
        /// <summary>
        /// Reads only children 0 to 5 of the first answer row; string.Concat treats null as empty,
        /// so empty slots add nothing and a cleared row reads as "".
        /// </summary>
        static string Slots => string.Concat(Enumerable.Range(0, 6).Select(i => ((TextView)Device.Find<ViewGroup>("layoutAnswer1").GetChildAt(i)).Text));

        /// <summary>
        /// For each letter, taps the lowest-numbered tile that is still Visible and shows that
        /// letter; First throws and fails the test when no such tile is left.
        /// </summary>
        static void Spell(string word)
        {
            foreach (var letter in word)
                Device.Tap("tile" + Enumerable.Range(1, 16).First(i =>
                    Device.Find<View>("tile" + i).Visibility == ViewStates.Visible && Device.Find<TextView>("tile" + i).Text == letter.ToString()));
        }

        [Fact]
        public void OpeningShowsPictureSlotsTilesAndCounters()
        {
            Play();
            var screen = Device.Screen();
            Assert.Contains("ImageView #imageQuestion [level1_1 200x150]", screen);
            // Level 1's first question has six slots in one row; the second row is Gone.
            Assert.Equal(6, Device.Find<ViewGroup>("layoutAnswer1").ChildCount);
            Assert.Equal(ViewStates.Gone, Device.Find<View>("layoutAnswer2").Visibility);
            Assert.Contains("TextView #tile1 \"", screen);
            Assert.Contains("[underwood_champion.ttf Bold]", screen);
            // The first question (QuestionNo 0) shows as 1 of 40.
            Assert.Equal("Level 1 - 1/40", Text("textLevelInfo"));
            Assert.Equal("400", Text("textTotalCoins"));
        }

        [Fact]
        public void TilesHoldEveryLetterOfBothSpellingsFilledToSixteen()
        {
            Play("QuestionNo=36");
            // The answer has six letters, yet the tiles also include I, a letter from its other
            // spelling, and are filled up to 16.
            Assert.Equal("SENDUK", string.Concat(Game.CurrentAnswer));
            Assert.Equal(16, Game.ScrambledAnswer.Count);
            foreach (var letter in "SENDUKI")
                Assert.Contains(letter.ToString(), Tiles);
            Play("QuestionNo=9");
            Assert.Equal(ViewStates.Visible, Device.Find<View>("layoutAnswer2").Visibility);
            Assert.Equal(5, Device.Find<ViewGroup>("layoutAnswer2").ChildCount);
            // QuestionNo counts from zero: 9 shows as 10/40, and this question uses both answer
            // rows, the second with five slots.
            Assert.Equal("Level 1 - 10/40", Text("textLevelInfo"));
        }

        [Fact]
        public void RightAnswerAwardsCoinsAndGoesOnWrongAnswerGivesLettersBack()
        {
            Play();
            Spell("GONDLO");
            Assert.Equal(1, LogCount("play wrong"));
            Assert.True(Game.IsWrongAnswer);
            // A wrong guess empties every slot and makes all 16 tiles visible again.
            Assert.Equal("", Slots);
            Assert.All(Enumerable.Range(1, 16), i => Assert.Equal(ViewStates.Visible, Device.Find<View>("tile" + i).Visibility));
            Spell("GUNDUL");
            Assert.Equal(1, LogCount("play correct"));
            // A right answer adds 5 coins, 400 to 405, and loads the next question and its
            // picture.
            Assert.Equal("405", Text("textTotalCoins"));
            Assert.Equal("Level 1 - 2/40", Text("textLevelInfo"));
            Assert.Contains("[level1_2 ", Device.Screen());
        }

        [Fact]
        public void LastQuestionAllowsNextLevelAndWrapsAfterTheLast()
        {
            Play("QuestionNo=39");
            Spell("KOTOH");
            // QuestionNo 39, the 40th and last question, returns to Levels with level 2 unlocked
            // and level 1 locked.
            Assert.StartsWith("== LevelsView", Device.Screen());
            Assert.Equal(ViewStates.Gone, Device.Find<View>("lockLevel2").Visibility);
            Assert.Equal(ViewStates.Visible, Device.Find<View>("lockLevel1").Visibility);
            Play("AllowedLevel=4", "QuestionNo=39");
            Spell("TULUNG");
            // With level 4 allowed, finishing its last question unlocks level 1 again.
            Assert.Equal(ViewStates.Gone, Device.Find<View>("lockLevel1").Visibility);
        }

        [Fact]
        public void ExposedLetterIsPaidAndStaysThroughAWrongAnswer()
        {
            Play();
            Device.Tap("btnExposeLetter");
            Spell("L");
            Assert.Equal("L", Slots);
            // Exposing a letter costs 60 coins, 400 to 340.
            Assert.Equal("340", Text("textTotalCoins"));
            Spell("GONOD");
            Assert.Equal(1, LogCount("play wrong"));
            // The exposed L stays in place after the wrong guess; the five-letter guesses fill the
            // other slots around it.
            Assert.Equal("L", Slots);
            Spell("GUNDU");
            Assert.Equal(1, LogCount("play correct"));
        }

        [Fact]
        public void RemoveLettersOnceAQuestionAndSolvePaidFromPurchasedCoins()
        {
            // These settings start with 300 coins in all: 100 user coins and 200 purchased.
            Play("UserCoins=100", "PurchasedCoins=200");
            Device.Tap("btnRemoveLetters");
            Device.Tap("btnRemoveLetters");
            // The second tap charges nothing: one charge of 80 takes the total from 300 to 220 and
            // leaves six tiles visible.
            Assert.Equal("220", Text("textTotalCoins"));
            Assert.Equal(6, Enumerable.Range(1, 16).Count(i => Device.Find<View>("tile" + i).Visibility == ViewStates.Visible));
            Device.Tap("btnSolveQuestion");
            // Solving takes the total from 220 to 65, leaves 5 user coins and moves to question 2.
            Assert.Equal("65", Text("textTotalCoins"));
            Assert.Equal(5, Game.UserCoins);
            Assert.Equal("Level 1 - 2/40", Text("textLevelInfo"));
            Device.Tap("btnSolveQuestion");
            // A second solve with 65 coins left shows a toast instead of solving.
            Assert.Contains("[toast] Not enough coins", Device.Screen());
        }

        [Fact]
        public void ResetAndBackReturnToLevels()
        {
            Play("UserCoins=7", "AllowedLevel=2", "QuestionNo=5");
            Device.Tap("btnReset");
            Assert.StartsWith("== LevelsView", Device.Screen());
            // Reset returns to Levels with level 1 unlocked, although level 2 was allowed.
            Assert.Equal(ViewStates.Gone, Device.Find<View>("lockLevel1").Visibility);
            Device.Tap("btnLevel1");
            Assert.Equal("Level 1 - 1/40", Text("textLevelInfo"));
            // After the reset, level 1 starts again at question 1 with 400 coins, not the 7
            // preset.
            Assert.Equal("400", Text("textTotalCoins"));
            Device.Back();
            Assert.Equal(1, LogCount("play back"));
            Assert.StartsWith("== LevelsView", Device.Screen());
        }
    }
}
