/*
 * Plays each of the six games from the main menu with the headset reading fixed by Host.Headset,
 * then checks the end screens and the single-game feedback. Play picks the game by how many times
 * the carousel scrolls, sets the mind type and steps frames until the game starts. RunUntil then
 * steps up to 90 s of frames until the feedback shows. The helpers read UI state: stars are
 * enabled images, a card's face is its enabled flag sprite, and a word answer is correct when its
 * letters are unrotated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraviRel_Game;
using BraviRel_Main;
using BraviRelHost;
using com.calrano.thinkgeartest;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BraviRel.Tests.TestKit;

namespace BraviRel.Tests
{
    /// <summary>
    /// Each game from the mind-type OK to the single-game feedback, and the headset during a game.
    /// </summary>
    public class GamesTests
    {
        [Fact]
        public void Running_HighReadingWins_FeedbackGivesBestAverageStars()
        {
            // Game 0 runs with Focus at 90; after 30.5 s the reading drops to 30 for the rest of
            // the run.
            Play(0, "Focus", 90, 50);
            Engine.Run(30.5f);
            Host.Headset(0, 30, 50);
            RunUntil("SingleGameFeedback/Content");

            // A high reading puts the player on the first podium.
            Assert.Equal(Host.Find("RunningGame/Podium1").transform.position, Host.Find("RunningGame/Player").transform.position);
            // seconds 0-30 read 90, 31-60 read 30: (31 * 90 + 30 * 30) / 61 = 60
            Assert.Equal("최고 점수 : 90", TextOf("Content/Best"));
            Assert.Equal("평균 점수 : 60", TextOf("Content/Average"));
            Assert.Equal(3, Stars("Content"));
            // The graph holds one point per second, 61 for seconds 0-60, plotted as 100 minus the
            // reading: point 0 is 100 - 90 = 10 and point 60 is 100 - 30 = 70.
            List<double[]> points = Host.Find("Content/Graph").GetComponent<ChartAndGraph.GraphChart>().DataSource.Points["Player 1"];
            Assert.Equal(new[] { 61.0, 100 - 90, 100 - 30 }, new[] { points.Count, points[0][1], points[60][1] });
            // OK returns to the main cover and hides the player.
            Host.Click("SingleGameFeedbackOK");
            Engine.Run(1f);
            Assert.True(Host.Find("MainCover").activeSelf);
            Assert.False(Host.Find("RunningGame/Player").activeInHierarchy);
        }

        [Fact]
        public void Swimming_LowMeditationFinishesLast()
        {
            // Game 1 is read by Meditation; a reading of 10 ends on the third podium with one
            // star.
            Play(1, "Meditation", 90, 10);
            RunUntil("SingleGameFeedback/Content");

            Assert.Equal(Host.Find("SwimmingGame/Podium3").transform.position, Host.Find("SwimmingGame/Player").transform.position);
            Assert.Equal("평균 점수 : 10", TextOf("Content/Average"));
            Assert.Equal(1, Stars("Content"));
        }

        [Fact]
        public void Rowing_HighZenWins()
        {
            // Game 2 is read by Zen from attention 100 and meditation 80; the test expects a best
            // score of 90, the first podium and five stars.
            Play(2, "Zen", 100, 80);
            int ends = 0;
            RowingGameManager.RowingGameEventHandler end = () => ends++;
            // OnGameEnd must fire exactly once during the game. The handler is removed in finally
            // because the event is static and would otherwise outlive the test.
            RowingGameManager.OnGameEnd += end;
            try
            {
                RunUntil("SingleGameFeedback/Content");
            }
            finally
            {
                RowingGameManager.OnGameEnd -= end;
            }

            Assert.Equal(1, ends);

            Assert.Equal(Host.Find("RowingGame/Podium1").transform.position, Host.Find("RowingGame/Player").transform.position);
            Assert.Equal("최고 점수 : 90", TextOf("Content/Best"));
            Assert.Equal(5, Stars("Content"));
        }

        [Fact]
        public void Shooting_ScoreAndGoodBadMissFollowTheDiscsTapped()
        {
            Play(3, "Focus", 50, 50);
            // The sprite on the start screen's disc names the target; discs with that name count
            // as good hits, all others as bad.
            string target = Host.Find("ShootingStartUI/Disc").GetComponent<Image>().sprite.name;
            GameObject end = Host.Find("ShootingEnd");
            int good = 0, bad = 0, miss = 0;
            // Only misses of the target that happen before the end screen shows are counted.
            ShootingGame_Target.ShootingTargetEventHandler missed = (name, pos) => { if (name == target && !end.activeSelf) miss++; };
            ShootingGame_Target.OnTargetMiss += missed;
            try
            {
                // the first four target discs are hit, then one other disc, then the targets fly by
                while (!end.activeSelf)
                {
                    // Takes the first active disc that fits the plan: target discs until four are
                    // hit, then one non-target. Once both are done, nothing fits and the loop only
                    // steps frames until the end screen shows.
                    ShootingGame_Target disc = Engine.AllObjects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<ShootingGame_Target>())
                        .FirstOrDefault(d => d != null && (good < 4 ? d.name == target : bad == 0 && d.name != target));
                    if (disc == null)
                    {
                        Engine.Step();
                        continue;
                    }
                    Host.Click("Discs/" + disc.name);
                    if (disc.name == target) good++; else bad++;
                }
            }
            finally
            {
                ShootingGame_Target.OnTargetMiss -= missed;
            }

            Assert.True(miss > 0);
            // The score is 10 per good hit, minus 5 for the bad hit and 5 per miss, floored at 0.
            // With two misses: 40 - 5 - 10 = 25.
            Assert.Equal(Math.Max(0, 4 * 10 - 5 - 5 * miss).ToString(), TextOf("ShootingEnd/TotalScore"));
            Assert.Equal(new[] { "4", miss.ToString(), "1" }, new[] { TextOf("ShootingEnd/Good"), TextOf("ShootingEnd/Miss"), TextOf("ShootingEnd/Bad") });
            Host.Click("ShootingEndOK");
            RunUntil("SingleGameFeedback/Content");
            Assert.Equal("평균 점수 : 50", TextOf("Content/Average"));
        }

        [Fact]
        public void NationalFlag_ThreePairsAndOneMiss()
        {
            // Game 4: after one second the ten cards are face up, and grouping them by flag sprite
            // gives five pairs.
            Play(4, "Focus", 50, 50);
            Engine.Run(1f);
            // the flags are shown face up for a moment, then turned down
            List<List<string>> pairs = Enumerable.Range(0, 10).Select(i => "Board0/Card" + i)
                .GroupBy(card => Face(card)).Select(g => g.ToList()).ToList();
            Assert.Equal(5, pairs.Count);
            // One more second turns every card face down, so Face returns null.
            Engine.Run(1f);
            Assert.All(pairs, pair => Assert.Null(Face(pair[0])));
            foreach (List<string> pair in pairs.Take(3))
            {
                Pick(pair[0], pair[1]);
            }
            // These are cards from two different pairs, which makes one failed pick.
            Pick(pairs[3][0], pairs[4][0]);
            RunUntil("NationalFlagEnd");

            // 3 * 20 - 5
            Assert.Equal(new[] { "1번 째", "3", "1", "55" },
                new[] { TextOf("NationalFlagEnd/Round"), TextOf("NationalFlagEnd/Success"), TextOf("NationalFlagEnd/Fail"), TextOf("NationalFlagEnd/TotalScore") });
            Assert.Equal(3, Stars("NationalFlagEnd"));
            Host.Click("NationalFlagEndOK");
            RunUntil("SingleGameFeedback/Content");
        }

        [Fact]
        public void Word_GoodMissAndCountFollowTheButtonsPicked()
        {
            // Game 5 is played over three rounds: right; wrong then right; right. Engine.Run(1.1f)
            // lets each round close before the next WordNext.
            Play(5, "Focus", 50, 50);
            foreach (bool[] picks in new[] { new[] { true }, new[] { false, true }, new[] { true } })
            {
                Host.Click("WordNext");
                foreach (bool correct in picks)
                {
                    Host.Click(Enumerable.Range(0, 4).Select(i => "Step2/Answer" + i).First(answer => Upright(answer) == correct));
                }
                Engine.Run(1.1f);
            }
            RunUntil("WordEnd");

            // 10 - 5 + 10 + 10
            Assert.Equal(new[] { "3", "1", "25" }, new[] { TextOf("WordEnd/Good"), TextOf("WordEnd/Miss"), TextOf("WordEnd/TotalScore") });
            Assert.Equal(2, Stars("WordEnd"));
            Assert.Equal(4, GameManager.Instance.GetGameScore.GetWordGamePlayCount);
            Host.Click("WordEndOK");
            RunUntil("SingleGameFeedback/Content");
        }

        [Fact]
        public void Headset_PoorTakenOffOrOff_FreezesAndWarns_GoodResumes()
        {
            // Five seconds into game 0 the clock is running; each bad state below starts from a
            // good state.
            Play(0, "Focus", 50, 50);
            Engine.Run(5f);
            Image clock = Host.Find("GameTime").GetComponent<Image>();

            // Three bad headset states, each set in turn and then undone.
            foreach (Action bad in new Action[] { () => Host.Headset(51, 50, 50), () => Host.Headset(200, 0, 0), () => ThinkgearPlugins.PoweredOn = false })
            {
                bad();
                Engine.Step();
                float frozen = clock.fillAmount;
                Engine.Run(2f);
                Assert.Equal(frozen, clock.fillAmount);
                // The clock's fill stays put for two seconds, and exactly one of the three
                // warnings shows.
                Assert.Single(new[] { "ThinkgearPoor", "ThinkgearDesorption", "ThinkgearPower" }, warning => Host.Find(warning).activeSelf);

                // Power comes back before every good reading, which the powered-off case needs.
                // Then 11 s of good reading moves the clock on and clears all warnings.
                ThinkgearPlugins.PoweredOn = true;
                Host.Headset(0, 50, 50);
                Engine.Run(11f);
                Assert.True(clock.fillAmount > frozen);
                Assert.DoesNotContain(new[] { "ThinkgearPoor", "ThinkgearDesorption", "ThinkgearPower" }, warning => Host.Find(warning).activeSelf);
            }
        }

        /// <summary>
        /// From the main menu to the game's start (countdown over): the carousel at game, the mind type given, easy.
        /// </summary>
        private static void Play(int game, string mindType, int attention, int meditation)
        {
            // The reading is set before the menu, so the game starts from it.
            TestKit.Start("1.Main");
            Host.Headset(0, attention, meditation);
            Host.Click("BrainOlympics");
            Host.Click("SinglePlay");
            // The carousel starts at game 0 and each forward scroll moves one game on, so game is
            // the index chosen.
            for (int i = 0; i < game; i++)
            {
                Host.Click("ScrollForward");
            }
            Host.Click("GameSelectionOK");
            Host.SetToggle(mindType, true);
            Host.Click("MentalSelectionOK");
            // Steps frames until the countdown is over and the game reports that it has started.
            while (!GameManager.Instance.GetGameStart)
            {
                Engine.Step();
            }
        }

        private static void Pick(string first, string second)
        {
            Host.Click(first);
            Host.Click(second);
            // One second lets the pair resolve before the next pick.
            Engine.Run(1f);
        }

        private static bool Upright(string answer)
        {
            Transform letters = Host.Find(answer + "/Letters").transform;
            // An answer is correct when the first two letters under it have no rotation.
            return letters.GetChild(0).localRotation.Equals(Quaternion.identity) && letters.GetChild(1).localRotation.Equals(Quaternion.identity);
        }

        private static string Face(string card)
        {
            Image flag = Host.Find(card + "/Flag").GetComponent<Image>();
            // A face-down card has its flag image disabled, so it reads as null.
            return flag.enabled ? flag.sprite.name : null;
        }

        private static int Stars(string parent)
        {
            // Counts the enabled images among Star0 to Star4, so the result is 0 to 5.
            return Enumerable.Range(0, 5).Count(i => Host.Find(parent + "/Star" + i).GetComponent<Image>().enabled);
        }
    }
}
