/*
 * Eleven emoji sound codes with explicit values 0 to 10, one per emo_ name.
 */
using UnityEngine;
public enum EmojiSoundCode {
    emo_annoyed = 0,
    emo_dont_care = 1,
    emo_dont_see = 2,
    emo_heart = 3,
    emo_heart_arrow = 4,
    emo_heart_eyes = 5,
    emo_hearts = 6,
    emo_hug = 7,
    emo_kiss = 8,
    emo_stary_eyes = 9,
    emo_various_y27 = 10,
}
