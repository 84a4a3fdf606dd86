// Stand-in for the BraviRel game server: accounts, groups, playlists and game records in memory, one answer per connection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BraviRelServer
{
    public class Server
    {
        private class Account
        {
            public string Id, Pw, Name, Mail;
        }

        private static readonly string[] m_seedGroups = { "Seoul Brain Center", "Seoul Mind School", "Busan Brain Center", "Daegu Focus Class" };

        private readonly int m_port;
        private TcpListener m_listener;
        private readonly Random m_random = new Random();
        private readonly Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
        private readonly Dictionary<string, string> m_playlists = new Dictionary<string, string>();
        // user -> uploaded records, each "user: :SSOO:game:diff:mental:total:avg:counts:graph" split on ':'
        private readonly Dictionary<string, List<string[]>> m_records = new Dictionary<string, List<string[]>>();

        /// <summary>The seed group names DownloadGroupData answers with.</summary>
        public IReadOnlyList<string> Groups => m_seedGroups;

        /// <summary>Mails the server "sent", newest last: "address: text".</summary>
        public List<string> Mails = new List<string>();

        public Server(int port)
        {
            m_port = port;
        }

        public void Start()
        {
            m_listener = new TcpListener(IPAddress.Loopback, m_port);
            m_listener.Start();
            TcpListener listener = m_listener;
            Thread thread = new Thread(() => AcceptLoop(listener));
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            m_listener?.Stop();
            m_listener = null;
        }

        public void Reset()
        {
            lock (this)
            {
                m_accounts.Clear();
                m_playlists.Clear();
                m_records.Clear();
                Mails.Clear();
            }
        }

        private void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                Socket client;
                try
                {
                    client = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    client.ReceiveTimeout = 5000;
                    List<byte> bytes = new List<byte>();
                    byte[] buffer = new byte[4096];
                    string request;
                    while (!(request = Encoding.UTF8.GetString(bytes.ToArray())).Contains("<EOF>"))
                    {
                        int read = client.Receive(buffer);
                        if (read == 0)
                            break;
                        bytes.AddRange(buffer.Take(read));
                    }
                    string answer;
                    lock (this)
                    {
                        answer = Answer(request.Replace("<EOF>", string.Empty));
                    }
                    client.Send(Encoding.UTF8.GetBytes(answer));
                    client.Shutdown(SocketShutdown.Both);
                }
                catch (Exception e)
                {
                    Console.WriteLine("server: " + e.Message);
                }
                client.Close();
            }
        }

        private string Answer(string request)
        {
            // DBConnection (ZenroRix): "LOGIN id;pw", "CHECKID id", "CREATE id;pw;name;age;gender;g1;g2;g3;number;semester"
            int space = request.IndexOf(' ');
            string[] args = request.Substring(space + 1).Split(';');
            switch (space < 0 ? string.Empty : request.Substring(0, space))
            {
                case "LOGIN":
                    return Bool(args.Length == 2 && SignedIn(args[0], args[1]) != null);
                case "CHECKID":
                    return Bool(IsFree(args[0]));
                case "CREATE":
                    return Bool(args.Length == 10 && Create(args[0], args[1], args[2], string.Empty));
            }

            // BraviRelDBManager (CyreNex): "mFlag:field:field..."; answers "true[:value...]" or "false"
            int colon = request.IndexOf(':');
            string[] fields = colon < 0 ? new string[] { string.Empty } : request.Substring(colon + 1).Split(':');
            switch (colon < 0 ? request : request.Substring(0, colon))
            {
                case "1001": // CheckID: id
                    return Bool(IsFree(fields[0]));
                case "1002": // EmailAuthentication: mail -> the code it mailed
                    if (!fields[0].Contains('@') || m_accounts.Values.Any(a => a.Mail == fields[0]))
                        return "false";
                    string code = m_random.Next(0, 1000000).ToString("000000");
                    Mail(fields[0], "BraviRel 인증번호 " + code);
                    return "true:" + code;
                case "1003": // UploadSignupData: id:pw:name:age:gender:mail:group
                    return Bool(fields.Length == 7 && Create(fields[0], fields[1], fields[2], fields[5]));
                case "1004": // Login: id:pw:deviceId:1 -> name
                    Account account = fields.Length >= 2 ? SignedIn(fields[0], fields[1]) : null;
                    return account == null ? "false" : "true:" + account.Name;
                case "1005": // FindID: name:mail -> id
                    Account named = m_accounts.Values.FirstOrDefault(a => fields.Length == 2 && a.Name == fields[0] && a.Mail == fields[1]);
                    return named == null ? "false" : "true:" + named.Id;
                case "1006": // FindPW: id:mail -> mails a temporary password
                    if (fields.Length != 2 || !m_accounts.TryGetValue(fields[0], out Account lost) || lost.Mail != fields[1])
                        return "false";
                    lost.Pw = m_random.Next(0, 100000000).ToString("00000000");
                    Mail(lost.Mail, "BraviRel 임시 비밀번호 " + lost.Pw);
                    return "true";
                case "1007": // UploadPlaylist: user:GGMM/GGMM/...
                    if (fields.Length != 2 || fields[0].Length == 0)
                        return "false";
                    m_playlists[fields[0]] = fields[1];
                    return "true";
                case "1008": // UploadGameData: user: :SSOO:game:diff:mental:total:avg:counts:graph
                    if (fields.Length < 9 || fields[0].Length == 0)
                        return "false";
                    if (!m_records.ContainsKey(fields[0]))
                        m_records[fields[0]] = new List<string[]>();
                    m_records[fields[0]].Add(fields);
                    return "true";
                case "2001": // DownloadGroupData -> group:group:...
                    return "true:" + string.Join(":", m_seedGroups);
                case "2002": // DownloadPlaylist: user -> list:last played SSOO (empty when none)
                    if (!m_playlists.TryGetValue(fields[0], out string list))
                        return "false";
                    return "true:" + list + ":" + (m_records.TryGetValue(fields[0], out List<string[]> played) ? played.Last()[2] : string.Empty);
                case "2004": // DownloadMental_GameData: user -> SSOO_game_diff_mental_total_avg_counts:...
                    IEnumerable<string> records = m_records.TryGetValue(fields[0], out List<string[]> mine) ? mine.Select(r => string.Join("_", r.Skip(2).Take(7))) : Enumerable.Empty<string>();
                    return string.Join(":", new[] { "true" }.Concat(records));
            }
            return "false";
        }

        private bool Create(string id, string pw, string name, string mail)
        {
            if (!IsFree(id) || pw.Length == 0 || name.Length == 0)
                return false;
            m_accounts[id] = new Account { Id = id, Pw = pw, Name = name, Mail = mail };
            return true;
        }

        private bool IsFree(string id)
        {
            return id.Length > 0 && !m_accounts.ContainsKey(id);
        }

        private Account SignedIn(string id, string pw)
        {
            return m_accounts.TryGetValue(id, out Account account) && account.Pw == pw ? account : null;
        }

        private void Mail(string address, string text)
        {
            Mails.Add(address + ": " + text);
            Console.WriteLine("mail to " + address + ": " + text);
        }

        private static string Bool(bool value)
        {
            return value ? "true" : "false";
        }
    }
}
