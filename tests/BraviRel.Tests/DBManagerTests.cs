/*
 * Exercises BraviRelDBManager against the in-process server that TestKit starts. Each request goes
 * through TestKit.Ask, which steps Engine frames until the callback fires, so every result is read
 * in line with the test. Requests carry colon-separated fields. Each test begins with Fresh, so it
 * sees no account or record left by another test. The tests cover ID and mail checks, sign-up and
 * lookups, group, playlist and record downloads, and how a refused or silent connection is
 * reported.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CyreNex;
using UnityEngine;
using Xunit;
using static CyreNex.Mflag_DB;
using static BraviRel.Tests.TestKit;

namespace BraviRel.Tests
{
    public class DBManagerTests
    {
        /// <summary>
        /// Resets the server data and the engine, then returns the shared manager instance; without
        /// the resets, data from a previous test would carry over.
        /// </summary>
        static BraviRelDBManager Fresh()
        {
            TestKit.Server.Reset();
            Engine.Reset();
            return BraviRelDBManager.Instance;
        }

        [Fact]
        public void SignUpThenSignInFindIdAndPassword()
        {
            BraviRelDBManager db = Fresh();
            Assert.Equal((true, ""), Ask<(bool, string)>(done => db.ConnectDB_CheckID(mFlag.CheckID, "alice01", (r, s) => done((r, s)))));
            (bool sent, string code) = Ask<(bool, string)>(done => db.ConnectDB_CheckID(mFlag.EmailAuthentication, "alice@mail.com", (r, s) => done((r, s))));
            // The code must be six characters long and must end the last mail the server recorded,
            // so the code handed to the caller is the one that was mailed.
            Assert.True(sent && code.Length == 6 && TestKit.Server.Mails[^1].EndsWith(code));

            string signup = "alice01:pw1234:Alice:30:1:alice@mail.com:Seoul Mind School";
            Assert.True(Ask<bool>(done => db.ConnectDB_UploadSignupData(mFlag.UploadSignupData, signup, done)));
            // After sign-up the same ID checks as taken, the reverse of the first check.
            Assert.False(Ask<(bool, string)>(done => db.ConnectDB_CheckID(mFlag.CheckID, "alice01", (r, s) => done((r, s)))).Item1);

            // A correct login answers true with the stored name, Alice; a wrong password answers
            // false.
            Assert.Equal((true, "Alice"), Ask<(bool, string)>(done => db.ConnectDB_Login(mFlag.Login, "alice01:pw1234:device:1", (r, s) => done((r, s)))));
            Assert.False(Ask<(bool, string)>(done => db.ConnectDB_Login(mFlag.Login, "alice01:wrong:device:1", (r, s) => done((r, s)))).Item1);
            // Find-ID needs both the name and the mail to match; the same name with another mail
            // answers false.
            Assert.Equal((true, "alice01"), Ask<(bool, string)>(done => db.ConnectDB_FindID(mFlag.FindID, "Alice:alice@mail.com", (r, s) => done((r, s)))));
            Assert.False(Ask<(bool, string)>(done => db.ConnectDB_FindID(mFlag.FindID, "Alice:other@mail.com", (r, s) => done((r, s)))).Item1);

            // Find-PW with the right ID but another mail answers false; only the registered pair
            // succeeds.
            Assert.False(Ask<bool>(done => db.ConnectDB_FindPW(mFlag.FindPW, "alice01:other@mail.com", done)));
            Assert.True(Ask<bool>(done => db.ConnectDB_FindPW(mFlag.FindPW, "alice01:alice@mail.com", done)));
        }

        [Fact]
        public void GroupsPlaylistAndRecordsComeBackFromTheServer()
        {
            BraviRelDBManager db = Fresh();
            List<string> groups = Ask<List<string>>(done => db.ConnectDB_DownloadGroupData(mFlag.DownloadGroupData, string.Empty, (r, list) => done(r ? list : null)));
            Assert.Contains("Seoul Mind School", groups);

            // Before any upload, the playlist download answers false.
            Assert.False(Ask<(bool, string, string)>(done => db.ConnectDB_DownloadPlaylist(mFlag.DownloadPlaylist, "alice01", (r, l, o) => done((r, l, o)))).Item1);
            // Requests go one at a time, in order: the download sees the upload sent just before it.
            db.ConnectDB_UploadPlaylist(mFlag.UploadPlaylist, "alice01:0000/0301", r => { });
            Assert.Equal((true, "0000/0301", ""), Ask<(bool, string, string)>(done => db.ConnectDB_DownloadPlaylist(mFlag.DownloadPlaylist, "alice01", (r, l, o) => done((r, l, o)))));

            // Two game records go up; the second record's code, 0101, is what the next playlist
            // download returns as its third value.
            Assert.True(Ask<bool>(done => db.ConnectDB_UploadGameData(mFlag.UploadGameData, "alice01: :0100:00:0:focus:120:55::10/20", done)));
            Assert.True(Ask<bool>(done => db.ConnectDB_UploadGameData(mFlag.UploadGameData, "alice01: :0101:03:1:focus:80:72:5!1!2:30", done)));
            Assert.Equal("0101", Ask<(bool, string, string)>(done => db.ConnectDB_DownloadPlaylist(mFlag.DownloadPlaylist, "alice01", (r, l, o) => done((r, l, o)))).Item3);

            db.SavaPlayerData("0900_01_0_zen_1_1_");
            Assert.Equal((true, "1회차 3번째 게임부터 시작합니다."), Ask<(bool, string)>(done => db.ConnectDB_DownloadPlayerData("alice01", "0102", "1회차 3번째 게임부터 시작합니다.", (r, s) => done((r, s)))));
            // Player data is keyed by each uploaded record's code, in upload order. The value for
            // 0101 is the six fields after the code; the record's trailing 30 is not among them.
            Assert.Equal(new[] { "0100", "0101" }, db.GetPlayerData.Keys);
            Assert.Equal(new[] { "03", "1", "focus", "80", "72", "5!1!2" }, db.GetPlayerData["0101"]);
        }

        [Fact]
        public void RefusedOrUnansweredConnectionAnswersFalse()
        {
            BraviRelDBManager db = Fresh();
            // With the server stopped, the connection is refused, so login answers (false, "") and
            // the group download's callback gets false.
            TestKit.Server.Stop();
            TcpListener silent = null;
            try
            {
                Assert.Equal((false, ""), Ask<(bool, string)>(done => db.ConnectDB_Login(mFlag.Login, "alice01:pw1234:device:1", (r, s) => done((r, s)))));
                Assert.Null(Ask<List<string>>(done => db.ConnectDB_DownloadGroupData(mFlag.DownloadGroupData, string.Empty, (r, list) => done(r ? list : null))));

                // a server that takes the connection and never answers
                silent = new TcpListener(IPAddress.Loopback, Port);
                silent.Start();
                // Runs on a worker task so that a hang is bounded by the 30-second wait below
                // instead of blocking the test run.
                Task<(bool, string)> login = Task.Run(() => Ask<(bool, string)>(done => db.ConnectDB_Login(mFlag.Login, "alice01:pw1234:device:1", (r, s) => done((r, s)))));
                Assert.True(login.Wait(30000));
                Assert.Equal((false, ""), login.Result);
            }
            finally
            {
                // The silent listener holds the same port, so it must stop before the server
                // starts again; the restart leaves the server up for later tests.
                silent?.Stop();
                TestKit.Server.Start();
            }
        }
    }
}
