/*
 * Plays the Windows system sound that matches a SoundType value. The switch has no default case,
 * so None, and any stored int that is not one of the listed sounds, plays nothing.
 */
using System.Media;

namespace CylaVan
{
    public static class tSound
    {
        /// <summary>
        /// Stored in tAppSettings as int; None plays nothing.
        /// </summary>
        public enum SoundType
        {
            None,
            Beep,
            Asterisk,
            Exclamation,
            Hand,
            Question
        }

        public static void PlaySound(SoundType ASound)
        {
            switch (ASound)
            {
                case SoundType.Beep: SystemSounds.Beep.Play(); break;
                case SoundType.Asterisk: SystemSounds.Asterisk.Play(); break;
                case SoundType.Exclamation: SystemSounds.Exclamation.Play(); break;
                case SoundType.Hand: SystemSounds.Hand.Play(); break;
                case SoundType.Question: SystemSounds.Question.Play(); break;
            }
        }
    }
}
