/*
 * Drives the Training screen of scene 1.Main end to end against the server. Each test seeds a
 * player's playlist and game records through BraviRelDBManager, clicks through the UI with Host
 * and Engine, then reads the game being played and the report's texts, bars and chart points. Open
 * runs first in every test: it loads the scene, sets the user and headset, uploads data and waits
 * for the start text. After that, Tab, Points and Texts read the report by object path. The
 * expected report numbers are worked out by hand from Set1 and Set2 and traced below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraviRel_Main;
using BraviRelHost;
using ChartAndGraph;
using CyreNex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static CyreNex.Mflag_DB;
using static BraviRel.Tests.TestKit;

namespace BraviRel.Tests
{
    /// <summary>
    /// A training set against the server and its seven-tab report.
    /// </summary>
    public class TrainingTests
    {
        /// <summary>
        /// The SetUserID in Open and every server call use this one ID.
        /// </summary>
        const string User = "trainee";

        // running focus, shooting, swimming meditation, flag, rowing zen, word, rowing meditation, shooting, swimming zen, flag, word, running focus
        const string Playlist = "0000/0300/0101/0400/0202/0500/0201/0300/0102/0400/0500/0000";

        // SSOO:game:difficulty:mental:total:average:counts
        static readonly string[] Set1 = { "0100:00:0:focus:0:60:", "0101:03:1:focus:40:55:8!2!4", "0102:01:1:meditation:0:50:",
            "0103:04:1:focus:60:52:10!4!14", "0104:02:1:zen:0:40:", "0105:05:1:focus:30:45:6!2!8", "0106:02:0:meditation:0:70:",
            "0107:03:1:focus:80:65:12!2!2", "0108:01:1:zen:0:60:", "0109:04:1:focus:80:62:14!2!16", "0110:05:1:focus:50:51:8!4!12",
            "0111:00:1:focus:0:80:" };
        /// <summary>
        /// Set2 holds the eleven records 0200 to 0210. With all of Set1 also uploaded, the next
        /// slot is the twelfth of set 2, which is Playlist's last slot, 0000. The counts field
        /// splits on '!' into three numbers that the report pages average or sum.
        /// </summary>
        static readonly string[] Set2 = { "0200:00:2:focus:0:70:", "0201:03:2:focus:50:60:10!0!2", "0202:01:1:meditation:0:66:",
            "0203:04:1:focus:70:58:12!2!14", "0204:02:0:zen:0:30:", "0205:05:1:focus:20:50:9!1!10", "0206:02:1:meditation:0:74:",
            "0207:03:1:focus:70:64:14!2!0", "0208:01:0:zen:0:50:", "0209:04:1:focus:90:66:16!0!16", "0210:05:1:focus:40:56:11!1!12" };

        [Fact]
        public void NewPlayer_ListMadeUploaded_FirstGameRecordUploaded_NextAtItsDifficulty()
        {
            // With no records, Open uploads no playlist, so the list downloaded below is the one
            // made for this new player. The start text names set 1, game 1, and the report button
            // stays hidden.
            Open(70);
            Assert.Equal("1회차 1번째 게임부터 시작합니다.", TextOf("RecurrenceInformationText"));
            Assert.False(Host.Find("FeedbackCheckButton").activeSelf);
            (bool, string, string) playlist = Ask<(bool, string, string)>(done => BraviRelDBManager.Instance.ConnectDB_DownloadPlaylist(mFlag.DownloadPlaylist, User, (r, l, o) => done((r, l, o))));
            // Each slot is four digits, game code then mental code, joined by '/'.
            string[] slots = playlist.Item2.Split('/');
            Assert.Equal((true, ""), (playlist.Item1, playlist.Item3));
            Assert.Equal(12, slots.Length);
            // Sorting the game codes shows each of games 00 to 05 exactly twice.
            Assert.Equal(new[] { "00", "00", "01", "01", "02", "02", "03", "03", "04", "04", "05", "05" }, slots.Select(s => s.Substring(0, 2)).OrderBy(g => g));
            // Games 00 to 02 take mental codes 00, 01, 02 in that order across the list. Games 03
            // to 05 are not checked here.
            Assert.Equal(new[] { "00", "01", "02", "00", "01", "02" }, slots.Where(s => int.Parse(s.Substring(0, 2)) < 3).Select(s => s.Substring(2)));

            Host.Click("TrainingStartButton");
            // The first game starts at mental 0 and difficulty 0.
            Assert.Equal((int.Parse(slots[0].Substring(0, 2)), 0, 0), Playing());
            RunUntil("SingleGameFeedback/Content");
            Host.Click("SingleGameFeedbackOK");
            // One second of engine time runs before Playing is read, so the next game is set up.
            Engine.Run(1f);

            // the first game's average of 70 starts the second at difficulty 2
            Assert.Equal((int.Parse(slots[1].Substring(0, 2)), 0, 2), Playing());
            Ask<bool>(done => BraviRelDBManager.Instance.ConnectDB_DownloadPlayerData(User, "", "", (r, s) => done(r)));
            // Record 0100 is set 01, order 00, with fields game, difficulty, mental, total,
            // average and counts. It holds difficulty 0, focus, average 70 (matching the attention
            // given to Open) and empty counts.
            Assert.Equal(new[] { slots[0].Substring(0, 2), "0", "focus", "0", "70", "" }, BraviRelDBManager.Instance.GetPlayerData["0100"]);
        }

        [Fact]
        public void Resumed_DifficultyFollowsTheLastAverage()
        {
            // Averages 49, 50 and 69 map to difficulties 0, 1 and 1. Together with the first
            // test's 70 giving 2, the cut points are 50 and 70.
            foreach ((int average, int difficulty) in new[] { (49, 0), (50, 1), (69, 1) })
            {
                // Only 0100 is done, so play resumes at Playlist's second slot 0300: game 3,
                // mental 0.
                Open(50, "0100:00:0:focus:0:" + average + ":");
                Assert.Equal("1회차 2번째 게임부터 시작합니다.", TextOf("RecurrenceInformationText"));
                Host.Click("TrainingStartButton");
                Assert.Equal((3, 0, difficulty), Playing());
            }
        }

        [Fact]
        public void SecondSet_LastSlotOpensTheReport_TabsShowTheTwoSets()
        {
            // All 23 records go up. Set 1 is complete, so the report button shows and the start
            // text names set 2, game 12.
            Open(90, Set1.Concat(Set2).ToArray());
            Assert.Equal("2회차 12번째 게임부터 시작합니다.", TextOf("RecurrenceInformationText"));
            Assert.True(Host.Find("FeedbackCheckButton").activeSelf);
            Host.Click("FeedbackCheckButton");
            Assert.Equal("70", TextOf("FocusText")); // set 1: 60, 80
            Host.Click("FeedbackBack");
            Host.Click("Training");
            RunUntil("StartText");
            Host.Click("TrainingStartButton");
            // Slot 0000 gives game 0, mental 0. The last record, 0210, averaged 56, so the
            // difficulty is 1.
            Assert.Equal((0, 0, 1), Playing());
            RunUntil("SingleGameFeedback/Content");
            Host.Click("SingleGameFeedbackOK");
            // Finishing the last slot of set 2 opens the report instead of another game.
            RunUntil("FeedbackPanel");

            // set 2: focus 70, 90; meditation 66, 74; zen 30, 50; flag scores 70, 90 (mind 58, 66); shooting 50, 70 (60, 64); word 20, 40 (50, 56)
            Assert.Equal("3.0/5", TextOf("FeedbackPage_all/Page01/AllText"));
            Assert.Equal(new[] { "80", "70", "40", "80", "60", "30" }, new[] { "Focus", "Meditation", "Zen", "NationalFlagGameScore", "ShootingGameScore", "WordGameScore" }.Select(t => TextOf(t + "Text")));
            // The flag bar fills to 80 / 100.
            Assert.Equal(0.8f, Host.Find("NationalFlagGameScoreBar").GetComponent<Image>().fillAmount, 3);
            Assert.Equal(8.0, Host.Find("RadarChart").GetComponent<RadarChart>().DataSource.Values[("Player 1", "작업기억력")], 3);

            // grade, ability, scope, the set's two points; change from set 1 with its arrow, the two sets' points
            Tab("focus", "A", "80", "4.0", new[] { 70.0, 90 }, "10", "up", new[] { 70.0, 80 });
            // Scope is ability / 20, so 70 gives 3.5. Change is the gap to the set-1 mean:
            // meditation's 50 and 70 average 60, so the change is 10 up.
            Tab("meditation", "B", "70", "3.5", new[] { 66.0, 74 }, "10", "up", new[] { 60.0, 70 });
            // Zen fell from set 1's 40 and 60 (mean 50) to 40, so the down arrow shows.
            Tab("zen", "C", "40", "2.0", new[] { 30.0, 50 }, "10", "down", new[] { 50.0, 40 });
            Tab("nationalFlag", "A", "80", "4.0", new[] { 70.0, 90 }, "10", "up", new[] { 70.0, 80 });
            // Shooting averaged 60 in both sets (40, 80 then 50, 70), so the change is 0 and
            // neither arrow shows.
            Tab("shooting", "B", "60", "3.0", new[] { 50.0, 70 }, "0", "", new[] { 60.0, 60 });
            Tab("word", "D", "30", "1.5", new[] { 20.0, 40 }, "10", "down", new[] { 40.0, 30 });
            // Flag counts 12!2!14 and 16!0!16 give success (12+16)/2 = 14, miss (2+0)/2 = 1 and
            // play 14+16 = 30. Mental efficiency is the mind mean (58+66)/2 = 62.
            Assert.Equal(new[] { "14%", "1%", "30", "멘탈 효율도\n62%" }, Texts("FeedbackPage_nationalFlag/Page02", "successText", "missText", "playText", "MentalText"));
            // Shooting counts 10!0!2 and 14!2!0 give go 12, no-go 1 and miss 1, with mental
            // (60+64)/2 = 62.
            Assert.Equal(new[] { "12%", "1%", "1", "멘탈 효율도\n62%" }, Texts("FeedbackPage_shooting/Page02", "goText", "nogoText", "missText", "MentalText"));
            // Word counts 9!1!10 and 11!1!12 give success 10, miss 1 and play 10+12 = 22, with
            // mental (50+56)/2 = 53.
            Assert.Equal(new[] { "10%", "1%", "22", "멘탈 효율도\n53%" }, Texts("FeedbackPage_word/Page02", "successText", "missText", "playText", "MentalText"));
            // A mental efficiency of 53% lights MentalMiddle, not MentalHigh.
            Assert.True(Host.Find("FeedbackPage_word/Page02/MentalMiddle").activeSelf);
            Assert.False(Host.Find("FeedbackPage_word/Page02/MentalHigh").activeSelf);
        }

        /// <summary>1.Main for a signed-in player whose server holds Playlist and these records; Training, and the start text shows.</summary>
        static void Open(int attention, params string[] records)
        {
            TestKit.Start("1.Main");
            DataManagementManager.Instance.SetUserID = User;
            // The headset's first value is 0 and the attention is second. A game played later
            // records this attention as its average.
            Host.Headset(0, attention, 50);
            if (records.Length > 0)
            {
                // The playlist goes up only together with records, formatted as "user:list". Each
                // record goes up as "user: :record:".
                Assert.True(Ask<bool>(done => BraviRelDBManager.Instance.ConnectDB_UploadPlaylist(mFlag.UploadPlaylist, User + ":" + Playlist, done)));
            }
            foreach (string record in records)
            {
                Assert.True(Ask<bool>(done => BraviRelDBManager.Instance.ConnectDB_UploadGameData(mFlag.UploadGameData, User + ": :" + record + ":", done)));
            }
            // Every upload is asserted before Training is clicked, so the screen opens on the
            // seeded data.
            Host.Click("Training");
            RunUntil("StartText");
        }

        /// <summary>
        /// Selects a report tab and checks its first page for grade, ability, scope and the set's
        /// two points. It then checks its history page for change, the set labels, the arrow and
        /// the per-set means. The selected tab's Image must be disabled.
        /// </summary>
        static void Tab(string tab, string grade, string ability, string scope, double[] points, string change, string arrow, double[] sets)
        {
            Host.Click("FeedbackTab_" + tab);
            string page = "FeedbackPage_" + tab + "/";
            Assert.True(Host.Find(page + "Page01").activeInHierarchy);
            Assert.False(Host.Find("FeedbackTab_" + tab + "/Image").GetComponent<Image>().enabled);
            Assert.Equal(new[] { grade, ability, scope }, Texts(page + "Page01", "RatingText", "AbilityText", "ScopeText"));
            Assert.Equal(points, Points(page + "Page01"));
            // Game tabs keep counts on Page02 and history on Page03; the mental tabs have no
            // Page03 and show history on Page02.
            string history = page + (Host.Find(page + "Page03") == null ? "Page02" : "Page03");
            Assert.Equal(new[] { change, "1회차", "2회차" }, Texts(history, "PartText", "TurnText01", "TurnText02"));
            Assert.Equal(arrow, Host.Find(history + "/PartUp").activeSelf ? "up" : Host.Find(history + "/PartDown").activeSelf ? "down" : "");
            Assert.Equal(sets, Points(history));
        }

        /// <summary>
        /// Reads the current game as its game, mental and difficulty codes.
        /// </summary>
        static (int, int, int) Playing()
        {
            SingleGameData game = DataManagementManager.Instance.GetSingleGameData;
            return (game.GetGameCode, game.GetMentalCode, game.GetDifficultyCode);
        }

        static double[] Points(string parent)
        {
            // Takes the y values of the "Player 1" series.
            return Host.Find(parent + "/GraphChart").GetComponent<GraphChart>().DataSource.Points["Player 1"].Select(p => p[1]).ToArray();
        }

        static string[] Texts(string parent, params string[] names)
        {
            return names.Select(name => TextOf(parent + "/" + name)).ToArray();
        }
    }
}
