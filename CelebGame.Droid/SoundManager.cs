/*
 * Plays game sounds through one Android SoundPool that mixes up to five streams at once.
 * LoadAllSounds must run first. PlaySound looks each name up among the ids it stored, and a name
 * that was never loaded throws KeyNotFoundException.
 */
using System.Collections.Generic;
using Android.App;
using Android.Media;
using Cirrious.CrossCore;
using CelebGame.Core.Services;

namespace CelebGame.Droid
{
    public class SoundManager : ISoundManager
    {
        SoundPool soundPool = new SoundPool(5, Stream.Music, 0);
        Dictionary<string, int> soundIds = new Dictionary<string, int>();

        public void LoadAllSounds(Dictionary<string, int> sounds)
        {
            foreach (var sound in sounds)
            {
                // A name loaded twice keeps the later sound id.
                soundIds[sound.Key] = soundPool.Load(Application.Context, sound.Value, 1);
            }
        }

        public void PlaySound(string sound)
        {
            //every sound plays at the volume the player set
            float volume = Mvx.Resolve<IGameSettings>().SoundVolumeSetting;
            soundPool.Play(soundIds[sound], volume, volume, 1, 0, 1f);
        }
    }
}
