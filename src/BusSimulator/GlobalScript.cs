/*
 * Holds game-wide static state that lasts across scene loads, such as the game state, current
 * level and button flags. The highest unlocked level is kept in PlayerPrefs.
 */
using UnityEngine;

namespace BusSimulator
{
    public class GlobalScript
    {
        public static GameState gameState;

        public static int currentLevel;

        public enum GameState
        {
            Menu = 0,
            LevelSelect = 1,
            MenuBriefing = 2,
            Pause = 3,
            InGame = 4,
            MissionBriefing = 5,
            Quit = 6,
            Other = 7
        }

        public static bool heyZapState;
        public static bool showInterstitialFlag;
        public static bool soundState = true;

        public static bool gearStateFlag;
        public static bool forwardButtonPressFlag;
        public static bool brakeButtonPressFlag;
        public static bool tutorialFlag;

        public static bool isLeadBolt;
        public static bool brakeState;

        public static void SetMaxLevelNo(int levelno)
        {
            PlayerPrefs.SetInt("MaxLevelNo", levelno);
        }
        public static int GetMaxLevelNo()
        {
            // Returns 0 when the key has never been saved, which is the PlayerPrefs default.
            return PlayerPrefs.GetInt("MaxLevelNo");
        }
    }
}
