/*
 * Keeps one CharVoiceVolume per character ID in a list. Adding an ID that is already present
 * replaces that entry at its index, so IDs stay unique and order follows first insertion.
 * GetIDCharVoice scans linearly and returns null for an unknown ID.
 */
using System;
using System.Collections.Generic;

namespace CaltaDex.UI
{
    public class CharVoiceVolumeManager
    {
        private List<CharVoiceVolume> charVoiceVolumeList = new List<CharVoiceVolume>();
        public List<CharVoiceVolume> CharVoiceVolumeList { get => charVoiceVolumeList; }

        /// <summary>
        /// キャラボイスプレファブに登録する
        /// </summary>
        /// <param name="charVoiceVolume"></param>
        public void AddCharVoice(CharVoiceVolume charVoiceVolume)
        {
            // Example: adding ID 3 twice leaves a single ID-3 entry holding the newer object at
            // its original position.
            CharVoiceVolume charVoice =
                CharVoiceVolumeList.Find(x => x.CharID == charVoiceVolume.CharID);
            if (charVoice != null)
            {
                int index = CharVoiceVolumeList.IndexOf(charVoice);
                CharVoiceVolumeList[index] = charVoiceVolume;
            }
            else
            {
                CharVoiceVolumeList.Add(charVoiceVolume);
            }
        }

        /// <summary>
        /// IDが都合したキャラボイスを返す
        /// </summary>
        /// <param name="charID"></param>
        /// <returns></returns>
        public CharVoiceVolume GetIDCharVoice(int charID)
        {
            for (int i = 0; i < CharVoiceVolumeList.Count; i++)
            {
                if (CharVoiceVolumeList[i].CharID != charID) { continue; }

                return CharVoiceVolumeList[i];
            }
            return null;
        }
    }

}
