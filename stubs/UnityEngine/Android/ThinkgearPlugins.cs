// Stand-in for the headset's Java plug-in com.calrano.thinkgeartest.ThinkgearPlugins (NeuroSky headset over Bluetooth).
// Poor signal 0 reads as Good, 200 as taken off, any other value as poor; switched off, it is not connected.
using System;
using System.Collections.Generic;

namespace com.calrano.thinkgeartest
{
    public class ThinkgearPlugins
    {
        static readonly ThinkgearPlugins s_instance = new ThinkgearPlugins();
        static bool s_poweredOn;
        static bool s_connected;
        static bool s_saving;
        static int s_poorSignal, s_attention, s_meditation, s_raw;
        static string s_eeg;
        static readonly List<int> s_savedAttention = new List<int>();
        static readonly List<int> s_savedMeditation = new List<int>();

        // Every command SendData was given, oldest first.
        public static readonly List<string> Sent = new List<string>();

        static ThinkgearPlugins() { Reset(); }

        // Headset on and worn, not yet connected (Initialize connects it), reading poor signal 0, attention 50, meditation 50.
        public static void Reset()
        {
            s_poweredOn = true;
            s_connected = false;
            s_saving = false;
            s_savedAttention.Clear();
            s_savedMeditation.Clear();
            Sent.Clear();
            SetReading(0, 50, 50);
        }

        // The reading the headset sends from now on (taken off: poorSignal 200, attention 0, meditation 0).
        public static void SetReading(int poorSignal, int attention, int meditation, int raw = 0, string eeg = "0,0,0,0,0,0,0,0")
        {
            s_poorSignal = poorSignal;
            s_attention = attention;
            s_meditation = meditation;
            s_raw = raw;
            s_eeg = eeg;
            Save();
        }

        // Switching it off drops the connection; switched on again, it connects at the next Initialize.
        public static bool PoweredOn
        {
            get { return s_poweredOn; }
            set
            {
                s_poweredOn = value;
                s_connected &= value;
            }
        }

        public static ThinkgearPlugins getInstance() { return s_instance; }

        public static bool GetConnectionStates() { return s_connected; }

        public void Initialize() { s_connected = s_poweredOn; }

        // AT+SD starts saving the readings (from the current one), AT+ED ends it; other commands are only recorded.
        public void SendData(string msg)
        {
            Console.WriteLine("Thinkgear SendData: " + msg);
            Sent.Add(msg);
            if (msg == "AT+ED") s_saving = false;
            if (msg != "AT+SD") return;
            s_saving = true;
            Save();
        }

        public void DeleteSavadata()
        {
            s_savedAttention.Clear();
            s_savedMeditation.Clear();
        }

        // The saved values, comma separated, oldest first; empty when none.
        public static string GetSaveAttention() { return string.Join(",", s_savedAttention); }

        public static string GetSaveMeditation() { return string.Join(",", s_savedMeditation); }

        public static int GetMindData_RAW() { return s_raw; }

        public static int GetMindData_PoolSig() { return s_poorSignal; }

        public static int GetMindData_Att() { return s_attention; }

        public static int GetMindData_Med() { return s_meditation; }

        public static string GetMindData_EEG() { return s_eeg; }

        static void Save()
        {
            if (!s_saving) return;
            s_savedAttention.Add(s_attention);
            s_savedMeditation.Add(s_meditation);
        }
    }
}
