using System;
using System.IO;
using Xunit;
using BraviRelHost;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRel.Tests
{
    /// <summary>
    /// Starts a scene as the host does, with the server stand-in in this process and fresh devices.
    /// </summary>
    public static class TestKit
    {
        private static BraviRelServer.Server m_server;

        public static int Port
        {
            get { return BraviRelServer.Program.PortFromIpdb(); }
        }

        public static BraviRelServer.Server Server
        {
            get
            {
                if (m_server == null)
                {
                    BraviRelServer.Server server = new BraviRelServer.Server(Port);
                    server.Start();
                    m_server = server;
                }
                return m_server;
            }
        }

        /// <summary>
        /// A fresh start: nothing saved, an empty server, the headset and phone as new.
        /// </summary>
        public static void Start(string scene)
        {
            Server.Reset();
            com.calrano.thinkgeartest.ThinkgearPlugins.Reset();
            com.calrano.zenrorix.NativeClass.Reset();
            Engine.Reset();
            Directory.Delete(Application.persistentDataPath, true);
            Host.Start(scene);
        }

        /// <summary>
        /// The app closed and opened again: what it saved and the server's data stay.
        /// </summary>
        public static void Restart(string scene)
        {
            Engine.Reset();
            Host.Start(scene);
        }

        public static bool Active(string name)
        {
            GameObject go = Host.Find(name);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>
        /// Steps frames, up to 90 s of game time, until the object shows.
        /// </summary>
        public static void RunUntil(string shown)
        {
            for (int frame = 0; frame < 30 * 90 && !Host.Find(shown).activeInHierarchy; frame++)
            {
                Engine.Step();
            }
            Assert.True(Host.Find(shown).activeInHierarchy, shown);
        }

        public static string TextOf(string name)
        {
            return Host.Find(name).GetComponent<Text>().text;
        }

        /// <summary>
        /// Sends one request and steps frames until its callback brings the answer.
        /// </summary>
        public static T Ask<T>(Action<Action<T>> send)
        {
            T answer = default;
            bool done = false;
            send(value => { answer = value; done = true; });
            for (int i = 0; i < 600 && !done; i++)
            {
                Engine.Step();
            }
            Assert.True(done);
            return answer;
        }
    }
}
