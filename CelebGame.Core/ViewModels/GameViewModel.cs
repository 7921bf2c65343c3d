/*
 * Runs one level of a guessing game: for each question it picks an image name, builds the letter
 * pool and tracks the player's letters against the accepted answers. Init sets Level and the level
 * name, then keeps only the answer lists whose key contains that name. For the current QuestionNo,
 * the view then calls GetQuestion or GetDrawableString, which resets the per-question state and
 * fills CurrentFileName, CurrentAnswer, AnswerExcludingExposed, ScrambledAnswer and UserAnswer.
 * The letter methods consume characters from the answer strings, and CheckAnswer compares
 * UserAnswer with each accepted answer. Coins, QuestionNo, sound volume and level progress are
 * stored in IGameSettings rather than in fields.
 */
using CelebGame.Core.Services;
using Cirrious.MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cirrious.CrossCore;

namespace CelebGame.Core.ViewModels
{
    public class GameViewModel : MvxViewModel
    {
        /// <summary>
        /// Source for the random filler letters that getLetter adds to the letter pool.
        /// </summary>
        private Random rand = new Random();
        /// <summary>
        /// Both lists start non-null so that resetForNextImage can call Clear on them before the
        /// first question is loaded.
        /// </summary>
        private List<string> scrambledAnswer = new List<string>();
        private List<string> currentAnswer = new List<string>();

        IGameSettings settings;
        ISoundManager soundManager;
        IAnswers answers;
        IGameHelper gameHelper;

        /// <summary>
        /// Resolves all four services from the Mvx container when the view model is built, so every
        /// other member can use them directly.
        /// </summary>
        public GameViewModel()
        {
            settings = Mvx.Resolve<IGameSettings>();
            soundManager = Mvx.Resolve<ISoundManager>();
            answers = Mvx.Resolve<IAnswers>();
            gameHelper = Mvx.Resolve<IGameHelper>();
        }

        /// <summary>
        /// Order matters here: Level must be set before GetLevelName uses it, and CurrentLevelName
        /// must be set before setLevelAnswers, which filters on it. LevelsViewModel supplies the
        /// Parameters object through ShowViewModel.
        /// </summary>
        public void Init(Parameters parameters)
        {
            Level = parameters.Level;
            CurrentLevelName = gameHelper.GetLevelName(Level);
            setLevelAnswers();
            IsHintClicked = false;
        }

        /// <summary>
        /// Raises TotalCoins as well, because TotalCoins is derived from this value and has no
        /// notification of its own.
        /// </summary>
        public int UserCoins
        {
            get { return settings.UserCoinsSetting; }
            set
            {
                settings.UserCoinsSetting = value;
                RaisePropertyChanged(() => UserCoins);
                RaisePropertyChanged(() => TotalCoins);
            }
        }

        private List<List<string>> levelAnswers;
        public List<List<string>> LevelAnswers
        {
            get { return levelAnswers; }
            set { levelAnswers = value; RaisePropertyChanged(() => LevelAnswers); }
        }

        private string currentLevelName;
        public string CurrentLevelName
        {
            get { return currentLevelName; }
            set 
            {
                if (currentLevelName != value)
                {
                    currentLevelName = value;
                    RaisePropertyChanged(() => CurrentLevelName); 
                }
            }
        }

        /// <summary>
        /// Needs LevelAnswers to have been set by Init. For example, Level 2, QuestionNo 0 and 10
        /// answer lists give "Level 2 - 1/10".
        /// </summary>
        public string LevelInfo
        {
            get
            {
                return string.Format("Level {0} - {1}/{2}", Level.ToString(), (QuestionNo + 1).ToString(), LevelAnswers.Count.ToString());
            }
        }

        private string currentFileName;
        public string CurrentFileName
        {
            get { return currentFileName; }
            set 
            { 
                currentFileName = value;
                RaisePropertyChanged(() => CurrentFileName); 
            }
        }

        /// <summary>
        /// This is a computed sum. Change notifications for it come from the UserCoins and
        /// PurchasedCoins setters.
        /// </summary>
        public int TotalCoins
        {
            get { return UserCoins + PurchasedCoins; }
        }

        public int PurchasedCoins
        {
            get { return settings.PurchasedCoinsSetting; }
            set
            {
                settings.PurchasedCoinsSetting = value;
                RaisePropertyChanged(() => PurchasedCoins);
                RaisePropertyChanged(() => TotalCoins);
            }
        }

        /// <summary>
        /// The value is stored in settings, so it survives between sessions. Changing it also
        /// raises LevelInfo, which shows QuestionNo + 1.
        /// </summary>
        public int QuestionNo
        {
            get { return settings.QuestionNoSetting; }
            set { if (settings.QuestionNoSetting != value)
                {
                    settings.QuestionNoSetting = value;
                    RaisePropertyChanged(() => QuestionNo);
                    RaisePropertyChanged(() => LevelInfo);
                }
            }
        }

        public int ExposeALetterCoins
        {
            get { return gameHelper.ExposeALetterCoins; }
        }

        public int RemoveLettersCoins
        {
            get { return gameHelper.RemoveLettersCoins; }
        }

        public int SolveQuestionCoins
        {
            get { return gameHelper.SolveQuestionCoins; }
        }

        public int AwardedCoins
        {
            get { return gameHelper.AwardedCoins; }
        }

        public int FreeCoins
        {
            get { return gameHelper.FreeCoins; }
        }

        public int FreeCoinsDuration
        {
            get { return gameHelper.FreeCoinsDuration; }
        }

        public int CoinsForSale1
        {
            get { return gameHelper.CoinsForSale1; }
        }

        public int CoinsForSale2
        {
            get { return gameHelper.CoinsForSale2; }
        }

        public int CoinsForSale3
        {
            get { return gameHelper.CoinsForSale3; }
        }

        public int CoinsForSale4
        {
            get { return gameHelper.CoinsForSale4; }
        }

        public int FreeCoinsForShare
        {
            get { return gameHelper.FreeCoinsForShare; }
        }

        public int ShareCountSetting
        {
            get { return settings.ShareCountSetting; }
            set
            {
                settings.ShareCountSetting = value;
                RaisePropertyChanged(() => ShareCountSetting);
            }
        }

        public bool IsFreeCoinsButtonClicked
        {
            get { return settings.IsFreeCoinsSetting; }
            set
            {
                settings.IsFreeCoinsSetting = value;
                RaisePropertyChanged(() => IsFreeCoinsButtonClicked);
            }
        }

        /// <summary>
        /// Settings keep the volume as a float, while this property shows it as a whole percentage,
        /// with the fraction cut off. For example, 0.756 reads as 75, and setting 40 stores 0.4.
        /// The comparison is made on the scaled int, so a value that only differs after scaling
        /// raises no event.
        /// </summary>
        public int SoundVolume
        {
            get 
            {
                return (int)(settings.SoundVolumeSetting * 100);
            }
            set 
            {
                if ((int)(settings.SoundVolumeSetting * 100) != value)
                {
                    settings.SoundVolumeSetting = (float)value / 100;
                    RaisePropertyChanged(() => SoundVolume);
                }
            }
        }

        #region methods
        /// <summary>
        /// Uses a substring match on the key, so every key that contains the level name is
        /// included, in the order AllAnswers enumerates them. In each value list, the first string
        /// is the answer used for display and for the letter pool.
        /// </summary>
        private void setLevelAnswers()
        {
            LevelAnswers = (from x in answers.AllAnswers
                        where x.Key.Contains(CurrentLevelName)
                        select x.Value).ToList();
        }
        #endregion

        #region int values
        public int TotalLevel
        {
            get { return gameHelper.TotalLevels; }
        }

        private int level;
        public int Level
        {
            get { return level; }
            set
            {
                level = value;
                RaisePropertyChanged(() => Level);
            }
        }

        private int emptySpaces;
        public int EmptySpaces
        {
            get { return emptySpaces; }
            set
            {
                if (emptySpaces != value)
                {
                    emptySpaces = value;
                    RaisePropertyChanged(() => EmptySpaces); 
                }
            }
        }
        #endregion

        #region list values
        public List<string> ScrambledAnswer
        {
            get { return scrambledAnswer; }
            set
            {
                if (scrambledAnswer != value)
                {
                    scrambledAnswer = value;
                    RaisePropertyChanged(() => ScrambledAnswer);
                }
            }
        }

        public List<string> CurrentAnswer
        {
            get { return currentAnswer; }
            set
            {
                if (currentAnswer != value)
                {
                    currentAnswer = value;
                    RaisePropertyChanged(() => CurrentAnswer);
                }
            }
        }
        #endregion

        #region bool values
        private bool lettersRemoved;
        public bool LettersRemoved
        {
            get { return lettersRemoved; }
            set
            {
                if (lettersRemoved != value)
                {
                    lettersRemoved = value;
                    RaisePropertyChanged(() => LettersRemoved); 
                }
            }
        }

        private bool isWrongAnswer;
        public bool IsWrongAnswer
        {
            get { return isWrongAnswer; }
            set
            {
                if (isWrongAnswer != value)
                {
                    isWrongAnswer = value;
                    RaisePropertyChanged(() => IsWrongAnswer);
                }
            }
        }

        private bool isHintClicked;
        public bool IsHintClicked
        {
            get { return isHintClicked; }
            set 
            {
                if (isHintClicked != value)
                {
                    isHintClicked = value;
                    RaisePropertyChanged(() => IsHintClicked);
                }
            }
        }
        #endregion

        #region string values
        private string answerExcludingExposed;
        public string AnswerExcludingExposed
        {
            get { return answerExcludingExposed; }
            set
            {
                if (answerExcludingExposed != value)
                {
                    answerExcludingExposed = value;
                    RaisePropertyChanged(() => AnswerExcludingExposed);
                }
            }
        }

        private string answerRemoveLetters;
        public string AnswerRemoveLetters
        {
            get { return answerRemoveLetters; }
            set
            {
                if (answerRemoveLetters != value)
                {
                    answerRemoveLetters = value;
                    RaisePropertyChanged(() => AnswerRemoveLetters);
                }
            }
        }

        private string userAnswer;
        public string UserAnswer
        {
            get { return userAnswer; }
            set
            {
                if (userAnswer != value)
                {
                    userAnswer = value;
                    RaisePropertyChanged(() => UserAnswer);
                }
            }
        }
        #endregion

        /// <summary>
        /// Turns Level and QuestionNo into a running index across all levels. It sums the image
        /// counts of levels 1 to Level-1, then adds QuestionNo. For example, with counts of 10 and
        /// 12, Level 3 and QuestionNo 4 give 26.
        /// </summary>
        private int getQuestionIndex()
        {
            int index = 0;

            for (int i = 1; i < Level; i++)
            {
                index += gameHelper.GetLevelImageCount(i);
            }

            index += QuestionNo;

            return index;
        }

        /// <summary>
        /// Finds the AllAnswers key whose value is the current answer list (List == compares
        /// references), then returns the info stored under that key. It returns null when answers
        /// is not an IQuestions or when no key matches.
        /// </summary>
        public string GetInfo()
        {
            IQuestions questions = answers as IQuestions;
            if (questions != null)
            {
                string level = answers.AllAnswers.FirstOrDefault(x => x.Value == LevelAnswers[QuestionNo]).Key;
                return questions.AllInfo.FirstOrDefault(x => x.Key == level).Value;
            }
            return null;
        }

        /// <summary>
        /// While QuestionNo is below the level's image count, it loads that question. The image
        /// name comes from AllQuestions at the running index. For example, "TOM CAT" gives
        /// CurrentAnswer ["TOM","CAT"], AnswerExcludingExposed "TOMCAT" and a UserAnswer of six
        /// spaces. When answers is not an IQuestions, only the reset runs and the previous
        /// CurrentFileName is returned.
        /// </summary>
        public string GetQuestion()
        {
            int question = QuestionNo;
            
            if (question < GetLevelImageCount)
            {
                // Must run before scramble, because scramble adds to EmptySpaces starting from the
                // zero set here.
                resetForNextImage();

                IQuestions questions = answers as IQuestions;
                if (questions != null)
                {
                    CurrentFileName = questions.AllQuestions[getQuestionIndex()];

                    CurrentAnswer = LevelAnswers[question][0].Split(' ').ToList();
                    AnswerExcludingExposed = string.Join("", CurrentAnswer);
                    
                    ScrambledAnswer = scramble(LevelAnswers[question]);

                    UserAnswer = new string(' ', AnswerExcludingExposed.Length);
                }

                return CurrentFileName;
            }
            else
            {
                QuestionNo = 0;
                settings.AllowedLevelSetting++;

                if (settings.AllowedLevelSetting > TotalLevel)
                {
                    settings.AllowedLevelSetting = 1;
                }

                return null;
            } 
        }

        /// <summary>
        /// Works the same way as GetQuestion, but the image name is the AllAnswers key of the
        /// current answer list, so it does not need IQuestions or getQuestionIndex.
        /// </summary>
        public string GetDrawableString()
        {
            int question = QuestionNo;

            if (question < GetLevelImageCount)
            {
                resetForNextImage();

                CurrentFileName = answers.AllAnswers.FirstOrDefault(x => x.Value == LevelAnswers[question]).Key;
                CurrentAnswer = LevelAnswers[question][0].Split(' ').ToList();
                AnswerExcludingExposed = string.Join("", CurrentAnswer);
                ScrambledAnswer = scramble(LevelAnswers[question]);
                UserAnswer = new string(' ', AnswerExcludingExposed.Length);

                return CurrentFileName;
            }
            else
            {
                QuestionNo = 0;
                settings.AllowedLevelSetting++;

                if (settings.AllowedLevelSetting > TotalLevel)
                {
                    settings.AllowedLevelSetting = 1;
                }

                return null;
            }
        }

        /// <summary>
        /// Restores the coins to the starting amount, sends progress back to level 1, question 0,
        /// and closes the screen. PurchasedCoins is left as it is.
        /// </summary>
        public void Reset()
        {
            UserCoins = gameHelper.InitCoins;
            settings.AllowedLevelSetting = 1;
            QuestionNo = 0;
            Back();
        }

        public void Back()
        {
            Close(this);
        }

        #region methods for activities
        /// <summary>
        /// If the letter is still in AnswerRemoveLetters, its first occurrence is blanked and the
        /// method returns false; otherwise it returns true. For example, "ABA" with "A" becomes "
        /// BA" and returns false. Convert.ToChar throws FormatException unless the string has
        /// exactly one character.
        /// </summary>
        public bool HideTextView(string letter)
        {
            if (AnswerRemoveLetters.Contains(letter))
            {
                char c = Convert.ToChar(letter);
                char[] letters = AnswerRemoveLetters.ToCharArray();
                int index = Array.IndexOf(letters, c);
                StringBuilder answer = new StringBuilder(AnswerRemoveLetters);
                answer[index] = ' ';

                AnswerRemoveLetters = answer.ToString();

                return false;
            }
            return true;
        }

        /// <summary>
        /// The test runs against the remaining letters only. Letters that GetLetterIndexInAnswer
        /// has already consumed are blanked, so they no longer match.
        /// </summary>
        public bool CheckLetterInAnswer(string letter)
        {
            if (AnswerExcludingExposed.Contains(letter))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the position of the first occurrence in the spaceless answer, which lines up
        /// with UserAnswer, and blanks it so that repeated letters map to the next positions. For
        /// example, with "TOMCAT" and "T" it returns 0, then 5, then -1. Convert.ToChar runs first,
        /// so input longer than one character throws even when it is absent.
        /// </summary>
        public int GetLetterIndexInAnswer(string letter)
        {
            char c = Convert.ToChar(letter);

            if (AnswerExcludingExposed.Contains(letter))
            {
                char[] letters = AnswerExcludingExposed.ToCharArray();
                int index = Array.IndexOf(letters, c);
                StringBuilder answer = new StringBuilder(AnswerExcludingExposed);
                answer[index] = ' ';

                AnswerExcludingExposed = answer.ToString();

                return index;
            }
            return -1;
        }
        #endregion

        #region check methods
        /// <summary>
        /// Returns true if UserAnswer equals any accepted answer for the current question once
        /// spaces are removed. The comparison is ordinal and case-sensitive. The local variable
        /// "answers" hides the field of the same name.
        /// </summary>
        public bool CheckAnswer()
        {
            List<string> answers = LevelAnswers[QuestionNo];
            string answer;

            foreach (string a in answers)
            {
                answer = a.Replace(" ", "");
                if (UserAnswer == answer)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        private List<string> scramble(List<string> answer)
        {
            int textViewCount = 16;

            IQuestions questions = answers as IQuestions;
            if (questions != null)
            {
                textViewCount = questions.TextViewCount;
            }

            List<char> nonAnswerCharacter = new List<char>();
            char[] properAnswer = answer[0].ToCharArray();
            for (int i = 1; i < answer.Count; i++)
            {
                int count = 0;
                foreach (char c in answer[i].ToCharArray())
                {
                    char x = Convert.ToChar(answer[0].Substring(count, 1));
                    if (x != c)
                    {
                        nonAnswerCharacter.Add(c);
                    }
                    count++;
                }
            }

            List<string> scrambledAnswer = new List<string>();
            for (int i = 0; i < properAnswer.Length; i++)
            {
                string letter = properAnswer[i].ToString();
                if (letter != " ")
                {
                    scrambledAnswer.Add(letter);
                }
                else
                {
                    EmptySpaces++;
                }
            }

            foreach (char c in nonAnswerCharacter)
            {
                scrambledAnswer.Add(c.ToString());
            }

            while (scrambledAnswer.Count < textViewCount)
            {
                scrambledAnswer.Add(getLetter());
            }

            // The pool is reordered by the Shuffle extension method, so the answer letters do not
            // appear in order.
            scrambledAnswer.Shuffle();

            return scrambledAnswer;
        }

        /// <summary>
        /// Returns one uppercase letter from A to Z. The upper bound of Random.Next is exclusive,
        /// so index 26 never occurs.
        /// </summary>
        private string getLetter()
        {
            string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            int i = rand.Next(0, alphabet.Length);

            return alphabet[i].ToString();
        }

        /// <summary>
        /// Clears state between questions. CurrentAnswer and ScrambledAnswer are cleared in place,
        /// which empties the list objects that bound views still hold, before new lists replace
        /// them.
        /// </summary>
        private void resetForNextImage()
        {
            EmptySpaces = 0;
            UserAnswer = null;
            CurrentAnswer.Clear();
            ScrambledAnswer.Clear();
            LettersRemoved = false;
        }

        /// <summary>
        /// The number of questions in the current Level. GetQuestion and GetDrawableString treat
        /// QuestionNo at or above this count as the end of the level.
        /// </summary>
        public int GetLevelImageCount
        {
            get 
            {
                return gameHelper.GetLevelImageCount(Level);
            }
        }

        /// <summary>
        /// Navigation payload passed to Init by MvvmCross. Init reads only Level.
        /// </summary>
        public class Parameters
        {
            public int Level { get; set; }
            public bool IsFromCorrect { get; set; }
        }
    }
}
