/*
 * Declares one settable dictionary from string keys to lists of strings.
 */
using System.Collections.Generic;

namespace CelebGame.Core.Services
{
    public interface IAnswers
    {
        Dictionary<string, List<string>> AllAnswers { get; set; }
    }
}
