/*
 * Runs login and sign-up against a remote server. DBConnection's coroutines build a text command
 * and hand it to the static DBConnectManager, which sends it over TCP and stores the reply in
 * static fields. The coroutines then poll those fields each frame for up to ten seconds. Results
 * reach listeners through the static OnLogin and OnSignUp events. The static b_Loaded and response
 * fields are the only link between the two classes, so each request resets them before calling
 * ConnectDB. ConnectDB blocks its caller until the exchange ends or its receive wait expires.
 */
using System.Collections;
using UnityEngine;

namespace ZenroRix
{
    /// <summary>
    /// 회원가입 시 입력해야 되는 값
    /// </summary>
    public struct InputList
    {
        public string ID;       // 아이디
        public string PW;       // 비밀번호
        public string Name;     // 이름
        public string Age;      // 나이
        /// <summary>
        /// The constructor stores 1 for true and 2 for false, and that number is sent in the CREATE
        /// command.
        /// </summary>
        public int Gender;      // 성별
        public string Group1;   // 분류
        public string Group2;   // 분류
        public string Group3;   // 분류
        public string Number;   // 학번
        public string Semester; // 학기

        /// <summary>
        /// 회원가입 시 필요한 회원 정보에 대한 생성자
        /// </summary>
        /// <param name="id">아이디</param>
        /// <param name="pw">비밀번호</param>
        /// <param name="name">이름</param>
        /// <param name="age">나이</param>
        /// <param name="gender">성별[True(1):남자, False(2):여자]</param>
        /// <param name="group1">분류</param>
        /// <param name="group2">분류</param>
        /// <param name="group3">분류</param>
        /// <param name="number">학번</param>
        /// <param name="semester">학기</param>
        public InputList(string id, string pw, string name, string age, bool gender,
            string group1, string group2, string group3, string number, string semester)
        {
            ID = id;
            PW = pw;
            Name = name;
            Age = age;
            Gender = gender == true ? 1 : 2;
            Group1 = group1;
            Group2 = group2;
            Group3 = group3;
            Number = number;
            Semester = semester;
        }
    }

    /// <summary>
    /// A MonoBehaviour so it can run its polling coroutines with StartCoroutine on its own
    /// GameObject. MemberManager adds it as a component.
    /// </summary>
    public class DBConnection : MonoBehaviour, MemberContent
    {
        public delegate void DBLoginEventHandler(bool result);
        /// <summary>
        /// Fires once per Login call, with true only when the server replied exactly "true".
        /// </summary>
        public static event DBLoginEventHandler OnLogin;

        public delegate void DBSignUpEventHandler(int result);
        /// <summary>
        /// Fires once per SignUp call, with a MembershipResult value cast to int.
        /// </summary>
        public static event DBSignUpEventHandler OnSignUp;

        /// <summary>
        /// 로그인 코루틴 시간을 체크하기 위한 변수
        /// </summary>
        private float m_timeCount = default;
        /// <summary>
        /// 로그인 코루틴의 최대 동작시간
        /// </summary>
        private readonly float m_timeCheck = 10.0f;

        /// <summary>
        /// Returns at once; the outcome arrives later through OnLogin.
        /// </summary>
        public void Login(string id, string pw)
        {
            StartCoroutine(LoginCheck(id, pw, result => LoginResult(result)));
        }

        /// <summary>
        /// 입력된 ID, PW가 최대 입력 제한시간(m_timeCheck) 내에 존재하는지를 확인하여 true/false를 리턴합니다
        /// </summary>
        /// <param name="result">true, false</param>
        IEnumerator LoginCheck(string id, string pw, System.Action<bool> result)
        {
            Debug.Log("LoginCheck");
            // The timer is shared with SignUpCheck, so starting one coroutine restarts the other's
            // ten-second window.
            m_timeCount = default;
            // Waits one frame before contacting the server.
            yield return null;

            bool isLogin = false;

            // Only empty strings skip the server. In that case isLogin stays false and the
            // callback still fires.
            if (id != string.Empty && pw != string.Empty)
            {
                Debug.Log("01");
                // Clearing both fields stops an earlier request's reply from being read as this
                // one's.
                DBConnectManager.b_Loaded = false;
                Debug.Log("02");
                DBConnectManager.response = string.Empty;
                Debug.Log("03");
                // For id "user1" and pw "abc" this sends "LOGIN user1;abc<EOF>". The call blocks
                // the main thread until the socket exchange ends.
                DBConnectManager.ConnectDB("LOGIN " + id + ";" + pw);
                Debug.Log("04");

                while (true)
                {
                    yield return null;

                    if (DBConnectManager.b_Loaded == true)
                    {
                        // Any reply other than exactly "true", including an empty one, counts as a
                        // failed login.
                        if (DBConnectManager.response == "true")
                        {
                            isLogin = true;
                            break;
                        }
                        else
                        {
                            isLogin = false;
                            break;
                        }
                    }
                    else
                    {
                        Debug.Log("==============================================");
                        // If no reply ever sets b_Loaded, only this timer ends the loop. At 60
                        // frames per second that takes about 600 frames.
                        m_timeCount += Time.deltaTime * 1;
                        if (m_timeCount >= m_timeCheck)
                        {
                            isLogin = false;
                            break;
                        }
                    }
                }
            }
            // Null-conditional, so a missing callback does not stop the coroutine from finishing.
            result?.Invoke(isLogin);
        }

        public void SignUp(InputList inputList)
        {
            // Returns at once; the result arrives later through OnSignUp.
            StartCoroutine(SignUpCheck(inputList, result => SignUpResult(result)));
        }

        IEnumerator SignUpCheck(InputList inputList, System.Action<int> result)
        {
            m_timeCount = default;
            yield return null;

            // Every path below overwrites this start value before the callback runs.
            int membershipResult = 100;

            // Gender is an int and is not checked here. Any one empty string field returns
            // InputInfo without contacting the server.
            if (inputList.ID == string.Empty || inputList.PW == string.Empty || inputList.Name == string.Empty
                || inputList.Age == string.Empty || inputList.Group1 == string.Empty || inputList.Group2 == string.Empty
                || inputList.Group3 == string.Empty || inputList.Number == string.Empty || inputList.Semester == string.Empty)
            {
                membershipResult = (int)MembershipResult.InputInfo;
            }
            else
            {
                DBConnectManager.b_Loaded = false;
                DBConnectManager.response = string.Empty;
                // Asks whether the ID is free. A reply of "true" moves on to CREATE, and anything
                // else means DuplicateID.
                DBConnectManager.ConnectDB("CHECKID " + inputList.ID);

                while (true)
                {
                    yield return null;

                    if (DBConnectManager.b_Loaded == true)
                    {
                        if (DBConnectManager.response == "true")
                        {
                            DBConnectManager.b_Loaded = false;
                            DBConnectManager.response = string.Empty;
                            // Fields are joined with ';' in constructor order. Since ConnectDB
                            // blocks until its exchange ends, the reply can be read on the next
                            // line without yielding.
                            DBConnectManager.ConnectDB("CREATE " + inputList.ID + ";" + inputList.PW + ";" + inputList.Name + ";" + inputList.Age + ";" + inputList.Gender + ";" + inputList.Group1 + ";" + inputList.Group2 + ";" + inputList.Group3 + ";" + inputList.Number + ";" + inputList.Semester);
                            // If the reply is not "true", b_Loaded separates a server answer
                            // (DuplicateID) from no answer at all (TimeOver).
                            if (DBConnectManager.response == "true")
                                membershipResult = (int)MembershipResult.Success;
                            else
                                membershipResult = DBConnectManager.b_Loaded ? (int)MembershipResult.DuplicateID : (int)MembershipResult.TimeOver;
                            break;
                        }
                        else
                        {
                            membershipResult = (int)MembershipResult.DuplicateID;
                            break;
                        }
                    }
                    else
                    {
                        // This timer covers only the CHECKID wait; the CREATE request relies on
                        // ConnectDB's own receive limit.
                        m_timeCount += Time.deltaTime * 1;
                        if (m_timeCount >= m_timeCheck)
                        {
                            membershipResult = (int)MembershipResult.TimeOver;
                            break;
                        }
                    }
                }
            }
            result?.Invoke(membershipResult);
        }

        private void LoginResult(bool result)
        {
            // A static event, so listeners hear results from every DBConnection instance.
            OnLogin?.Invoke(result);
        }

        private void SignUpResult(int result)
        {
            OnSignUp?.Invoke(result);
        }
    }
}

/// <summary>
/// [ LoginUI ]와 연동하기 위한 통신 코드
/// </summary>
public static class DBConnectManager
{
    /// <summary>
    /// These handles are recreated on each ConnectDB call, and the async callbacks Set them to
    /// release the blocked caller. Only the receive wait is bounded; the connect and send waits
    /// have no timeout.
    /// </summary>
    static System.Threading.ManualResetEvent connectDone;
    static System.Threading.ManualResetEvent sendDone;
    static System.Threading.ManualResetEvent receiveDone;
    const int ReceiveTimeOut = 10000; // ms, as DBConnection's m_timeCheck

    /// <summary>
    /// Per-receive state handed to BeginReceive: the socket, a 6000-byte chunk buffer reused for
    /// every read, and the text gathered so far.
    /// </summary>
    public class StateObject
    {
        public System.Net.Sockets.Socket workSocket = null;
        public const int BufferSize = 6000;
        public byte[] buffer = new byte[BufferSize];
        public System.Text.StringBuilder sb = new System.Text.StringBuilder();
    }

    static System.Text.StringBuilder sb = new System.Text.StringBuilder();

    /// <summary>
    /// Written on the socket callback thread and polled by DBConnection's coroutines on the main
    /// thread.
    /// </summary>
    public static bool b_Loaded;
    /// <summary>
    /// Replaced only when a reply longer than one character arrives. Callers reset it to empty
    /// before each request.
    /// </summary>
    public static string response = string.Empty;

    /// <summary>
    /// Performs one full request: read the server address, resolve it, connect, send, receive, then
    /// close. Any exception is logged, not thrown, so callers learn of failure only through
    /// b_Loaded and response.
    /// </summary>
    public static void ConnectDB(string _quary)
    {
        try
        {
            connectDone = new System.Threading.ManualResetEvent(false);
            sendDone = new System.Threading.ManualResetEvent(false);
            receiveDone = new System.Threading.ManualResetEvent(false);

            if (sb.Length != 0)
                sb.Remove(0, sb.Length);

            System.Text.StringBuilder strIP = new System.Text.StringBuilder();
            System.Text.StringBuilder strPort = new System.Text.StringBuilder();

            // Loads the "ipdb" text asset from Resources and skips its first line. The text after
            // the first '=' on the second and third lines becomes host and port, so a line
            // "x=5000" yields "5000".
            TextAsset ipdb = (TextAsset)Resources.Load("ipdb");
            System.IO.StringReader sr = new System.IO.StringReader(ipdb.text);
            sr.ReadLine();
            strIP.Append(sr.ReadLine().Split('=')[1]);
            strPort.Append(sr.ReadLine().Split('=')[1]);

            // A non-numeric port makes int.Parse throw, and the catch below logs it.
            int SERVER_PORT = int.Parse(strPort.ToString());

            System.Net.IPHostEntry ipHostInfo = System.Net.Dns.GetHostEntry(strIP.ToString());
            System.Net.IPEndPoint remoteEP = null;
            System.Net.Sockets.Socket client = null;

            // Takes the first IPv4 or IPv6 entry in AddressList order and builds a matching TCP
            // socket. If none qualifies, client stays null and BeginConnect throws into the catch.
            foreach (System.Net.IPAddress address in ipHostInfo.AddressList)
            {
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    remoteEP = new System.Net.IPEndPoint(address, SERVER_PORT);

                    client = new System.Net.Sockets.Socket(
                           System.Net.Sockets.AddressFamily.InterNetwork,
                           System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    break;
                }
                else if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    remoteEP = new System.Net.IPEndPoint(address, SERVER_PORT);

                    client = new System.Net.Sockets.Socket(
                           System.Net.Sockets.AddressFamily.InterNetworkV6,
                           System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    break;
                }
            }

            client.BeginConnect(remoteEP, new System.AsyncCallback(ConnectCallback), client);
            connectDone.WaitOne();

            // Appends "<EOF>" to mark the end of the command.
            Send(client, _quary + "<EOF>");
            sendDone.WaitOne();

            Receive(client);
            // Waits at most ReceiveTimeOut milliseconds. The socket is then shut down and closed
            // whether or not the reply finished.
            receiveDone.WaitOne(ReceiveTimeOut);

            client.Shutdown(System.Net.Sockets.SocketShutdown.Both);
            client.Close();
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError(e.ToString());
        }
    }

    /// <summary>
    /// Runs on a background thread. On a failed connect it logs and still sets connectDone, so
    /// ConnectDB moves on to Send, which then throws into its catch.
    /// </summary>
    private static void ConnectCallback(System.IAsyncResult ar)
    {
        try
        {
            System.Net.Sockets.Socket client = (System.Net.Sockets.Socket)ar.AsyncState;
            client.EndConnect(ar);
            connectDone.Set();
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError(e.ToString());
            connectDone.Set();
        }
    }

    /// <summary>
    /// Starts the first read; ReceiveCallback chains further reads until the server closes its
    /// side.
    /// </summary>
    private static void Receive(System.Net.Sockets.Socket client)
    {
        try
        {
            StateObject state = new StateObject();
            state.workSocket = client;
            client.BeginReceive(state.buffer, 0, StateObject.BufferSize, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(ReceiveCallback), state);
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError(e.ToString());
            receiveDone.Set();
        }
    }

    private static void ReceiveCallback(System.IAsyncResult ar)
    {
        try
        {
            StateObject state = (StateObject)ar.AsyncState;
            System.Net.Sockets.Socket client = state.workSocket;
            // EndReceive returns 0 once the server stops sending, and that is the only signal that
            // the reply is complete.
            int byteRead = client.EndReceive(ar);

            if (byteRead > 0)
            {
                // Each chunk is decoded as UTF-8 and appended before the next read is queued.
                state.sb.Append(System.Text.Encoding.UTF8.GetString(state.buffer, 0, byteRead));
                client.BeginReceive(state.buffer, 0, StateObject.BufferSize, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(ReceiveCallback), state);
            }
            else
            {
                // A reply of one character or none leaves response unchanged, yet b_Loaded still
                // becomes true.
                if (state.sb.Length > 1)
                    response = state.sb.ToString();
                b_Loaded = true;
                receiveDone.Set();
            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError(e.ToString());
            receiveDone.Set();
        }
    }

    private static void Send(System.Net.Sockets.Socket client, string data)
    {
        // The command is encoded as UTF-8 and sent asynchronously; SendCallback sets sendDone.
        byte[] byteData = System.Text.Encoding.UTF8.GetBytes(data);
        client.BeginSend(byteData, 0, byteData.Length, 0, new System.AsyncCallback(SendCallback), client);
    }

    private static void SendCallback(System.IAsyncResult ar)
    {
        try
        {
            // Retrieve the socket from the state object.
            System.Net.Sockets.Socket client = (System.Net.Sockets.Socket)ar.AsyncState;

            // Complete sending the data to the remote device.
            int bytesSent = client.EndSend(ar);
            System.Console.WriteLine("Sent {0} bytes to server.", bytesSent);

            // Signal that all bytes have been sent.
            sendDone.Set();
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError(e.ToString());
            sendDone.Set();
        }
    }
}
