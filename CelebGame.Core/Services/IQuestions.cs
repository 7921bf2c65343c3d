/*
 * Declares a read-only list of strings, a string-to-string dictionary and an int TextViewCount.
 */
using System.Collections.Generic;

namespace CelebGame.Core.Services
{
    public interface IQuestions
    {
        List<string> AllQuestions { get; }
        Dictionary<string, string> AllInfo { get; }
        int TextViewCount { get; }
    }
}
