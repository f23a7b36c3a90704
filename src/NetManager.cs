/*
 * Keeps a TCP connection to the game server and routes its messages to registered handlers. A
 * background thread connects and reads frames (a 4-byte length counting the whole frame, a type
 * byte, then UTF-8 JSON), adding each decoded string to msgList under a lock. A coroutine drains
 * msgList every 0.1 seconds, splits each message into a function name and a body, and queues one
 * WaitForSend per handler registered for that name; Update then calls those handlers on the main
 * thread. SocketSend frames requests, and for a few names it starts a timer that reconnects unless
 * a matching response arrives first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using System.Net.Sockets;
using System.Net;
using System;
using System.Threading;


public class NetManager : MonoBehaviour
{

    /// <summary>
    /// Only the first NetManager to wake sets it; later instances leave it pointing at the first.
    /// </summary>
    public static NetManager instance = null;
    /// <summary>
    /// Static, so registrations outlive this component; one name may map to several handlers, and a
    /// handler added twice is called twice per message.
    /// </summary>
    public static Dictionary<string, List<IRecieveFromServer>> funcDict = new Dictionary<string, List<IRecieveFromServer>>();

    public bool useLocalServer = false;
    public string strLog = string.Empty;

    private bool isIniting = false;


    /// <summary>
    /// Pairs a handler with the message body it receives when NetUpdate runs.
    /// </summary>
    public struct WaitForSend
    {
        public IRecieveFromServer ir;
        public string jd;
        public WaitForSend(IRecieveFromServer ir, string jd)
        {
            this.ir = ir;
            this.jd = jd;
        }
    }


    /// <summary>
    /// Filled by DistributionMessageFormList and drained by NetUpdate, both on the main thread, so
    /// it takes no lock.
    /// </summary>
    public static Queue<WaitForSend> waitforSend = new Queue<WaitForSend>();


    private Player m_Player;

    /// <summary>
    /// Set from the resolved address's family; SocketConnet picks the socket type by it.
    /// </summary>
    bool isIpV6;
    private string serverIp;
    private int port;
    public string GetTipText()
    {
        return tipText;
    }

    public string GetTipTypeText()
    {
        return tipTypeText;
    }



    private int port_2;
    private Socket socket;
    private IPAddress ip;
    private IPEndPoint iep;
    private string tipText = string.Empty;
    private string tipTypeText = string.Empty;

	private string recvStr;
	private string sendStr;
    private int recvLen;

    private Thread connectThread = null;


    /// <summary>
    /// SocketReceive replaces recvData with a 30720-byte buffer, and each SocketSend replaces
    /// sendData.
    /// </summary>
    byte[] recvData = new byte[1024];
    byte[] sendData = new byte[1024];

    private bool isInit = false;
    /// <summary>
    /// Update runs NetUpdate at most once per frame and only after 0.1 seconds have built up;
    /// subtracting keeps the overshoot, so deltas of 0.06 and 0.06 trigger once and leave 0.02.
    /// </summary>
    private float TimeRate = 0.1f;
    private float tempTime = 0;


    /// <summary>
    /// Appended from the receive thread and consumed front-first by DistributionMessageFormList,
    /// both under a lock on the list.
    /// </summary>
    private List<string> msgList = new List<string>();


    void Awake()
    {
        if (instance == null)
            instance = this;
    }


    /// <summary>
    /// Reads four bytes as a little-endian int: bytes 25, 0, 0, 0 give 25.
    /// </summary>
    public int bytesToInt(byte[] src, int offset)
    {
        return ((src[offset] & 0xFF)
        | ((src[offset + 1] & 0xFF) << 8)
        | ((src[offset + 2] & 0xFF) << 16)
        | ((src[offset + 3] & 0xFF) << 24));
    }


    // Use this for initialization

    void Start()
    {
        // Needs an object tagged Player that has a Player component; SocketSend reads its money
        // for the log.
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        StartCoroutine(DistributionMessageFormList());

    }

    public void InitNet()
    {
        StartCoroutine(InitSocket());
    }
    public bool ifIsInit()
    {
        return isInit;
    }

    void Update()
    {

        tempTime += Time.deltaTime;
        if (tempTime > TimeRate)
        {
            NetUpdate();
            tempTime -= TimeRate;
        }
    }
    /// <summary>
    /// 在主线程分发消息
    /// </summary>
    void NetUpdate()
    {
        // Each item is dequeued before its handler runs, so a handler that throws loses only its
        // own message and the loop goes on.
        while (waitforSend.Count > 0)
        {	
            try{
               WaitForSend wfs = waitforSend.Dequeue();
               wfs.ir.OnRecieve(wfs.jd);}
            catch(Exception e){
                 print("not exit"+e);
            }

        }
    }

    private int sendCount;
    /// <summary>
    /// 连接服务器
    /// </summary>
    public IEnumerator InitSocket()
    {
        // A call made while a connect is in progress or already done returns at once.
        yield return null;
        if (isIniting || isInit)
            yield break;
        isIniting = true;
        // Tears down any earlier thread and socket before a new endpoint is set up.
        SocketQuit();
        if (!isInit)
        {
            try
            {
                if (useLocalServer)
                {
                    port = 2001;
                    serverIp = "192.168.0.180";
                    // GAME_SERVER_HOST, when set, takes the place of the built-in local address.
                    serverIp = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? serverIp;
                }
                else
                {

                    string hostUrl = string.Empty;
                    int iPort = 0;

                    hostUrl = "gameservice.example";
                    iPort = 2001;
                    port = iPort;
                    // The host is resolved on the calling thread and only the first address is
                    // used; its family sets isIpV6.
                    IPHostEntry hostInfo = Dns.GetHostEntry(hostUrl);
                    IPAddress[] address = hostInfo.AddressList;
                    ip = address[0];
                    if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        isIpV6 = true;
                    }
                    else
                    {
                        isIpV6 = false;
                    }
                }
                if (useLocalServer)
                {
                    ip = IPAddress.Parse(serverIp);
                    iep = new IPEndPoint(ip, port);
                }
                else
                {
                    iep = new IPEndPoint(ip, port);
                }

                // The connect itself happens on this thread inside SocketReceive, so isInit turns
                // true before the socket is connected.
                connectThread = new Thread(new ThreadStart(SocketReceive));
                connectThread.Start();
                // A listener already waiting then does nothing unless a new watched send sets the
                // flag again.
                needListenForSendEvent = false;
                isInit = true;
                isIniting = false;

            }
            catch (Exception e)
            {
                // A failed lookup or endpoint leaves isInit false, so the next send tries again.
                Debug.Log(e);
                isIniting = false;
            }

        }
        isIniting = false;
    }

    /// <summary>
    /// 解绑服务器数据
    /// </summary>
    /// <param name="ir"></param>
    /// <param name="funcName"></param>
    public void UnRegisterFromServer(IRecieveFromServer ir, string funcName)
    {
        // Removing a handler that is not in the list leaves the list unchanged; a list is kept
        // even when it becomes empty.
        List<IRecieveFromServer> tempList = new List<IRecieveFromServer>();
        if (funcDict.ContainsKey(funcName))
        {
            tempList = funcDict[funcName];
            tempList.Remove(ir);
            funcDict[funcName] = tempList;
        }
        else
        {
            Debug.Log(ir + " no regisrer " + funcName);
        }
    }
    /// <summary>
    /// 绑定服务器数据
    /// </summary>
    /// <param name="ir"></param>
    /// <param name="funcName"></param>
    public void RegisterFromServer(IRecieveFromServer ir, string funcName)
    {
        // Adds to the existing list for the name or creates a new one; the same handler can be
        // added more than once.
        List<IRecieveFromServer> tempList = new List<IRecieveFromServer>();
        if (funcDict.ContainsKey(funcName))
        {
            tempList = funcDict[funcName];
            tempList.Add(ir);
            funcDict[funcName] = tempList;

        }
        else
        {
            tempList.Add(ir);
            funcDict.Add(funcName, tempList);
        }
    }
    /// <summary>
    /// Same removal as UnRegisterFromServer, but with no log for an unknown name.
    /// </summary>
    public void DeleteFromServer(IRecieveFromServer ir, string funcName)
    {
        List<IRecieveFromServer> tempList = new List<IRecieveFromServer>();
        if (funcDict.ContainsKey(funcName))
        {
            tempList = funcDict[funcName];
            tempList.Remove(ir);
            funcDict[funcName] = tempList;
        }
    }

    /// <summary>
    /// Runs on the receive thread; this lock pairs with the one in DistributionMessageFormList.
    /// </summary>
    private void DistributionMessage(string str)
    {
        lock (msgList)
            msgList.Add(str);
    }

    //在协程中分发服务器返回数据（将消息存入队列）
    private IEnumerator DistributionMessageFormList()
    {
        yield return null;
        while (true)
        {
            // Messages that arrive while isInit is false stay in the list until it is true again.
            if (isInit)
            {
                // The receive thread adds under the same lock.
                lock (msgList)
                while (msgList.Count>0)
                {
                    string mj_funcName = string.Empty;
                    string mj_funcBody = string.Empty;
                    
                    try
                    {
                        // The message is first parsed as JSON, with its first two values cast to
                        // strings as name and body; any exception switches to the JsonTools
                        // helpers.
                        JsonData mj = JsonMapper.ToObject(msgList[0]);
                        mj_funcName = (string)mj[0];
                        mj_funcBody = (string)mj[1];
                    }
                    catch
                    {
                        mj_funcName = JsonTools.GetFuncName(msgList[0]);
                        mj_funcBody = JsonTools.GetFuncBody(msgList[0]);
                    }

					// These responses answer the watched requests in SocketSend, and clearing the
					// flag keeps SendEventListener from reconnecting.
					if (mj_funcName == "get_user_ranklist_rsp" || mj_funcName == "get_user_ranklist_last_rsp" || mj_funcName == "heart_beat_rsp" || mj_funcName == "project_rsp")
                    {
                        needListenForSendEvent = false;
                    }
                    // A name with no registered handler is dropped; handlers run later in
                    // NetUpdate, not here.
                    if (funcDict.ContainsKey(mj_funcName))
                    {
                        List<IRecieveFromServer> tempList = new List<IRecieveFromServer>();
                        tempList = funcDict[mj_funcName];
                        for (int i = 0; i < tempList.Count; i++)
                        {
                            waitforSend.Enqueue(new WaitForSend(tempList[i], mj_funcBody));
                        }
                    }
                    msgList.RemoveAt(0);
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }


    
    public void SocketSend(string funcName, JsonData funcValue)
    {
        // With no network the request is dropped silently and no reconnect is tried.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        string str = JsonTools.JsonDataToJson(funcName, funcValue);

        // Packs as type 2: for a 20-byte JSON string the frame is 25 bytes, with 25 in its length
        // field.
        sendData = GetDataPackage(System.Text.Encoding.UTF8.GetByteCount(str), 2, str);
        try
        {
            if (socket != null && socket.Connected && isInit)
            {


                // Rank-list requests get 10 seconds for a reply, and heart_beat and
                // get_current_progress get 3; without the matching response SendEventListener
                // reconnects.
                if (funcName == "get_user_ranklist" || funcName == "get_user_ranklist_last" || funcName == "heart_beat" || funcName == "get_current_progress")
                {
                    needListenForSendEvent = true;
                    if (funcName == "get_user_ranklist" || funcName == "get_user_ranklist_last")
                    {
                        net_WaitTime = 10f;

                    }
                    else
                    {
                        net_WaitTime = 3f;
                    }
                    StartCoroutine(SendEventListener());
                }
                socket.Send(sendData, 0, sendData.Length, SocketFlags.None);
                // Each sent request name is appended to strLog with the current year and the total
                // money.
                strLog += ("\n" + funcName + "\n" + "y: " + GameDataController.year + " m: " + m_Player.GetTotalMoney());
                
            }
            else
            {
                // The request is not queued, so it is lost while InitSocket reconnects.
                Debug.Log("重新建立链接");
                isInit = false;
                StartCoroutine(InitSocket());
            }
        }
        catch (Exception e)
        {
            // Only marks the connection down; the reconnect starts on the next send.
            isInit = false;
            strLog += e + "\n";
            Debug.Log("断线" + e);
        }

    }
    /// <summary>
    /// Same as the JsonData overload, but the body is a string and each call increments sendCount for the
    /// failure log.
    /// </summary>
    public void SocketSend(string funcName, string funcValue)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        string str = JsonTools.StrToJson(funcName, funcValue);

        sendData = GetDataPackage(System.Text.Encoding.UTF8.GetByteCount(str), 2, str);
        try
        {
            if (socket != null && socket.Connected && isInit)
            {


                if (funcName == "get_user_ranklist" || funcName == "get_user_ranklist_last" || funcName == "heart_beat" || funcName == "get_current_progress")
                {
                    needListenForSendEvent = true;
                    if (funcName == "get_user_ranklist" || funcName == "get_user_ranklist_last")
                    {
                        net_WaitTime = 10f;

                    }
                    else
                    {
                        net_WaitTime = 3f;
                    }
                    StartCoroutine(SendEventListener());
                }
                socket.Send(sendData, 0, sendData.Length, SocketFlags.None);
                strLog += ("\n" + funcName + "\n" + "y: " + GameDataController.year + " m: " + m_Player.GetTotalMoney());
                
            }
            else
            {
                Debug.Log("重新建立链接");
                isInit = false;
                StartCoroutine(InitSocket());
            }
        }
        catch (Exception e)
        {
            Debug.Log( e +sendCount.ToString()+ "fail to send ： "+str);
            isInit = false;
            strLog += e + "\n";
            Debug.Log("断线" + e);
        }
        // Counts the attempts that got past the reachability check, whether or not the send went
        // through.
        sendCount++;
    }

    void SocketReceive()
    {

        string mes_json_string = string.Empty;
        int allBytelength = 0;
        int receiveByteCount = 0;
        bool isFirstReceive = true;
        // Connects on this thread. If the connect fails, the socket is null or not connected, the
        // thread ends, and the next SocketSend starts InitSocket.
        SocketConnet();
        if (socket == null || !socket.Connected) { return; }

        // Collects a frame that spans several reads; its 30720 bytes cap the frame length accepted
        // by IsValidFrameLength.
        byte[] allByteArray = new byte[30720];
        // Bytes that followed a whole frame, kept at the front of recvData: four or more are read
        // at once as the next frame's start, fewer wait for the next read to complete the length.
        int leftLen = 0;
        recvData = new byte[30720];
        while (true)
        {
            try
            {
                if (leftLen < 4)
                {
                    // Reads after any carried-over bytes so that they stay at the front of
                    // recvData.
                    recvLen = socket.Receive(recvData, leftLen, recvData.Length - leftLen, SocketFlags.None);
                    if (recvLen == 0)
                    {
                        // The closed socket is let go first, so that SocketConnet makes a new
                        // connection; if that fails, the next send reconnects.
                        socket.Close();
                        socket = null;
                        if (!SocketConnet()) { return; }
                        leftLen = receiveByteCount = 0;
                        isFirstReceive = true;
                        Thread.Sleep(10);
                        continue;
                    }
                    // recvLen now counts every unread byte at the front of recvData, carried ones
                    // included.
                    recvLen += leftLen;
                }
                else
                {
                    recvLen = leftLen;
                }
                leftLen = 0;
                if (isFirstReceive)
                {
                    // A length still cut short waits for the next read.
                    if (recvLen < 4) { leftLen = recvLen; continue; }
                    byte[] lenByte = new byte[4];
                    Array.Copy(recvData, 0, lenByte, 0, 4);
                    allBytelength = bytesToInt(lenByte, 0);
                    // A length under 5 or above 30720 cannot be a frame; the bytes of this read
                    // are dropped and the next read is taken as a frame start.
                    if (!IsValidFrameLength(allBytelength, allByteArray.Length))
                    {
                        receiveByteCount = 0;
                        continue;
                    }

                    // The whole frame is already here, so it is decoded straight from recvData,
                    // whose header sits at index 0.
                    if (allBytelength <= recvLen)
                    {  //First Receive Total Msg
                        recvStr = GetJsonFromByte(recvData);//拆包
                        DistributionMessage(recvStr);
                        allByteArray = new byte[30720];
                        // The frames after it in the same read are handled next.
                        leftLen = recvLen - allBytelength;
                        // With a 60-byte read and a 25-byte frame, bytes 25 to 59 move to the
                        // front and leftLen is 35; Array.Copy handles the overlap within one
                        // array.
                        Array.Copy(recvData, allBytelength, recvData, 0, leftLen);
                    }
                    else if (allBytelength > recvLen)
                    {
                        // Only part of the frame came. It is copied to the start of allByteArray,
                        // and later reads are appended until allBytelength bytes are held.
                        isFirstReceive = false;
                        Array.Copy(recvData, 0, allByteArray, receiveByteCount, recvLen);
                        receiveByteCount += recvLen;
                    }
                }
                else
                {
                    // The read completes the frame exactly, so the buffer is decoded and the next
                    // read starts a new frame.
                    if (allBytelength == receiveByteCount + recvLen) //Second Receive Total Msg
                    {
                        Array.Copy(recvData, 0, allByteArray, receiveByteCount, recvLen);
                        receiveByteCount += recvLen;
                        recvStr = GetJsonFromByte(allByteArray);
                        DistributionMessage(recvStr);
                        receiveByteCount = 0;
                        allByteArray = new byte[30720];
                        isFirstReceive = true;
                    }
                    else if (allBytelength > receiveByteCount + recvLen)
                    {
                        // Still short of the frame length, so the bytes are appended and the loop
                        // reads again.
                        Array.Copy(recvData, 0, allByteArray, receiveByteCount, recvLen);
                        receiveByteCount += recvLen;
                    }
                    else if (allBytelength < receiveByteCount + recvLen)
                    {
                        // The read runs past the frame, so only the missing bytes are copied: with
                        // a 100-byte frame, 70 bytes held and a 50-byte read, 30 bytes finish the
                        // frame and 20 remain for the next one.
                        Array.Copy(recvData, 0, allByteArray, receiveByteCount, allBytelength - receiveByteCount);
                        recvStr = GetJsonFromByte(allByteArray);
                        DistributionMessage(recvStr);

                        allByteArray = new byte[30720];
                        int leftByteLen = recvLen - (allBytelength - receiveByteCount);
                        byte[] recvData_2 = new byte[30720];

                        Array.Copy(recvData, allBytelength - receiveByteCount, recvData_2, 0, leftByteLen);
                        receiveByteCount = 0;
                        isFirstReceive = true;
                        // The rest of the read, one frame or more or a part, is handled next.
                        recvData = recvData_2;
                        leftLen = leftByteLen;
                    }
                }

            }
            catch (System.Exception)
            {

            }


        }
    }

    private bool IsValidFrameLength(int length, int capacity)
    {
        // Five bytes is the header alone; capacity is the size of the assembly buffer.
        return length >= 5 && length <= capacity;
    }

    /// <summary>
    /// 发送心跳
    /// </summary>
    public void SendBeatToServer()
    {
        JsonData data = new JsonData();
        // report_user_data is not one of the watched names, so no reconnect timer starts.
        SocketSend("report_user_data", data);
    }
    /// <summary>
    /// 连接出错退出连接
    /// </summary>
    public void SocketQuit()
    {
        if (connectThread != null)
        {
            connectThread.Interrupt();
            connectThread.Abort();
            connectThread = null;
        }
        if (socket != null)
        {
            socket.Close();
            socket = null;
        }
        // Clearing isInit makes the next SocketSend start InitSocket.
        isInit = false;
    }
    private void OnApplicationQuit()
    {
        SocketQuit();
    }

    public void SetIsInItFalse()
    {
        isInit = false;
    }


    /// <summary>
    /// 连接服务器
    /// </summary>
    /// <returns></returns>
    public bool SocketConnet()
    {

        // When a socket is already present, this calls SocketQuit and returns false without
        // connecting.
        if (socket != null)
        {
            SocketQuit();
            return false;
        }
        else
        {
            try
            {
                // isIpV6 comes from the last DNS lookup in InitSocket.
                if (isIpV6)
                {
                    socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                socket.Connect(iep);
                
            }
            catch (Exception e)
            {
                print(e);
                return false;
            }
        }
        return true;
    }

    #region 自定义封包拆包过程

    /// <summary>
    /// （加包头）打包: 数据长度N字节（4字节，不包含长度本身） + type字段（1字节，0=心跳包，1=业务数据包，2=全局消息包） + 具体业务数据。
    /// </summary>
    /// <param name="msgLength">Message length.</param>
    /// <param name="type">Type. «0,1,2»</param>
    /// <param name="json">Json.</param>
    byte[] GetDataPackage(int msgLength, int type, string json)
    {
      
        byte[] lengthMark = new byte[4];
        // The length field counts the 5-byte header plus the JSON bytes and is written in the
        // machine's byte order by BitConverter.
        lengthMark = BitConverter.GetBytes(msgLength + 5);

        byte[] jsonByte = System.Text.Encoding.UTF8.GetBytes(json);

        byte[] typeMark = new byte[1];
        typeMark[0] = (byte)type;

        // The length field matches this array only when msgLength equals the UTF-8 byte count,
        // which both SocketSend overloads pass.
        byte[] msg = new byte[5 + jsonByte.Length];
        lengthMark.CopyTo(msg, 0);
        typeMark.CopyTo(msg, 4);
        jsonByte.CopyTo(msg, 5);
        return msg;
    }

    /// <summary>
    /// 来自服务器自定义封包后的字节流(将Byte转换为json字符串)
    /// </summary>
    /// <param name="totalByte">Total byte.</param>
    /// <returns></returns>
    string GetJsonFromByte(byte[] totalByte)
    {
        byte[] lengthMark = new byte[4];
        Array.Copy(totalByte, 0, lengthMark, 0, 4);

        byte[] typeMark = new byte[1];
        Array.Copy(totalByte, 4, typeMark, 0, 1);

        // The length field counts the whole frame here too; a value that would read past the
        // buffer throws, and on the receive thread that exception ends in the loop's catch.
        int msgLength = BitConverter.ToInt32(totalByte, 0) - 5;
        if (msgLength < 0 || msgLength > totalByte.Length - 5)
        {
            throw new ArgumentOutOfRangeException("totalByte");
        }

        byte[] jsonByte = new byte[msgLength];
        Array.Copy(totalByte, 5, jsonByte, 0, msgLength);

        string jsonStr = System.Text.Encoding.UTF8.GetString(jsonByte);

        return jsonStr;
    }


    /// <summary>
    /// 退出连接
    /// </summary>
    private void OnDestroy()
    {
        SocketQuit();
    }

    #endregion

    bool needListenForSendEvent = false;
    float net_WaitTime = 3f;
    // Counts the listeners; only the latest one may act on the shared flag.
    int sendEventCount = 0;
    IEnumerator SendEventListener()
    {
        // Each listener takes the next number: after two watched sends only listener 2 may
        // reconnect, so listener 1 waking first does nothing.
        int sendEvent = ++sendEventCount;
        // net_WaitTime is read as soon as the coroutine starts, so a later send with a different
        // timeout does not change this wait.
        yield return new WaitForSeconds(net_WaitTime);
		
        // Reconnects only if no watched response cleared the flag during the wait.
        if (needListenForSendEvent && sendEvent == sendEventCount)
        {
			
            isInit = false;
            StartCoroutine(InitSocket());
        }
    }

}
