/*
 * Walks the main menu scene: panel navigation and the brain monitor, the chosen game, mind type
 * and difficulty carried into the game start, and the pause popup. PopupOn reads a popup's open
 * state from its Animator's AniOn flag. GameManager's static time event shows whether the game
 * clock moves.
 */
using BraviRel_Main;
using BraviRelHost;
using UnityEngine;
using Xunit;
using static BraviRel.Tests.TestKit;

namespace BraviRel.Tests
{
    public class MainMenuTests
    {
        static bool PopupOn(string name)
        {
            return Host.Find(name).GetComponent<Animator>().GetBool("AniOn");
        }

        [Fact]
        public void PanelsMoveOnAndBackAndBrainMonitorOpens()
        {
            // Each forward click shows the next panel and hides the one before it; each back
            // button reverses one step.
            TestKit.Start("1.Main");
            Host.Click("BrainOlympics");
            Assert.True(Active("BrainOlympicsPanel") && !Active("MainPanel"));
            Host.Click("SinglePlay");
            Assert.True(Active("GameSelectionPanel"));
            Host.Click("GameSelectionOK");
            Assert.True(Active("MentalSelectionPanel") && !Active("GameSelectionPanel"));
            Host.Click("BackButton_MentalSelection");
            Assert.True(Active("GameSelectionPanel"));
            Host.Click("BackButton_GameSelection");
            Assert.True(Active("BrainOlympicsPanel"));
            Host.Click("MainBack");
            Assert.True(Active("MainPanel") && !Active("BrainOlympicsPanel"));

            Host.Click("BrainMonitor");
            Host.Wait(0.5f);
            Assert.True(Active("BrainMonitoring"));
        }

        [Fact]
        public void ChosenGameMindTypeAndDifficultyStartThatGame()
        {
            TestKit.Start("1.Main");
            Host.Click("BrainOlympics");
            // Three forward scrolls pick game 3; Zen and Hard then show up as mental code 2 and
            // difficulty code 2.
            Host.Click("Multiplayer");
            Host.Click("ScrollForward");
            Host.Click("ScrollForward");
            Host.Click("ScrollForward");
            Host.Click("GameSelectionOK");
            Host.Click("Zen");
            Host.Click("Hard");
            Host.Click("MentalSelectionOK");

            SingleGameData data = BraviRel.DataManagementManager.Instance.GetSingleGameData;
            Assert.Equal((3, 2, 2), (data.GetGameCode, data.GetMentalCode, data.GetDifficultyCode));
            Assert.True(PopupOn("GameStart"));
            // The shooting game object is active as soon as OK is clicked; after 8 s the game has
            // loaded and the cover is gone.
            Assert.True(GameManager.Instance.m_shootingGame.gameObject.activeSelf);
            Host.Wait(8f);
            Assert.True(GameManager.Instance.GetGameLoad && Active("GameUI") && !Active("MainCover"));
        }

        [Fact]
        public void PauseFreezesTheGameNoResumesYesReturnsToTheMenu()
        {
            TestKit.Start("1.Main");
            Host.Click("BrainOlympics");
            Host.Click("SinglePlay");
            Host.Click("GameSelectionOK");
            Host.Click("MentalSelectionOK");
            // Twelve seconds covers the start countdown before the clock handler is attached.
            Host.Wait(12f);
            int time = 0;
            GameManager.GameTimeEventHandler clock = t => time = t;
            // The handler keeps the last time reported; it is removed in finally because the event
            // is static.
            GameManager.OnGameTime += clock;
            try
            {
                Host.Wait(1.1f);
                Assert.True(time > 0);

                // While the pause popup is open, the reported time does not change for three
                // seconds.
                Host.Click("GamePlayBack");
                Assert.True(PopupOn("GameOff"));
                int paused = time;
                Host.Wait(3f);
                Assert.Equal(paused, time);

                Host.Click("GamePlayBackNo");
                Host.Wait(2f);
                Assert.False(PopupOn("GameOff"));
                Assert.True(time > paused);

                // Yes leaves the game: the main panel is back, and both the load and stop flags
                // are cleared.
                Host.Click("GamePlayBack");
                Host.Click("GamePlayBackYes");
                Host.Wait(1f);
                Assert.False(PopupOn("GameOff"));
                Assert.True(Active("MainPanel") && !Active("GameUI"));
                Assert.False(GameManager.Instance.GetGameLoad || GameManager.Instance.GetButtonStop);
            }
            finally
            {
                GameManager.OnGameTime -= clock;
            }
        }
    }
}
