/*
 * Loads sounds from name-to-resource-id pairs, then plays them by name.
 */
using System.Collections.Generic;

namespace CelebGame.Core.Services
{
    public interface ISoundManager
    {
        void LoadAllSounds(Dictionary<string, int> sounds);
        void PlaySound(string sound);
    }
}
