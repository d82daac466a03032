using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Net.Sockets;
using System.Net;
/// <summary>
/// Socket主类
/// </summary>
public class SocketClass {

	//包头
	private const int HEAD_LENGTH = 17;
	private const byte HEAD0 = 0x57;//W
	private const byte HEAD1 = 0x48;//H
	private const byte HEAD2 = 0x41;//A
	private const byte HEAD3 = 0x54;//T
	
	//发送超时
	private const int time_out = 160000;
	
	private const float useTime = 0f;
	
	private const short order = 1;

	private const string DES_KEY = "REPLACE_WITH_DES_KEY";

	public Socket mSocket = null;
	private SocketClassListener mcl = null;
	
	public SocketState state;
	private string _localIP; 
	private int _LocalPort;
	
	private byte[] mReceiveData= null; 
	private bool isReceive = true;
	
	//读流标志位
	private int callFirsh;
	private int callMessageLength;
	private int callSize = 0;
	
	//预设的大小
	private byte[] callByteArray = new byte[65535];
	public static int Write_Data_Len = 0;
	public static int Read_Data_Len = 0;

	public float BegianTime;
	
	private static long socketId;
	public long SocketId;

	/// <summary>
	/// Initializes a new instance of the <see cref="SocketClass"/> class.
	/// </summary>
	/// <param name='st'>
	/// Listener
	/// </param>
	public SocketClass (SocketClassListener st) {
		mcl = st;
		// Incoming data is received in chunks of at most 256 bytes and copied into callByteArray.
		mReceiveData = new byte[256];
		state = SocketState.SocketStateInit;
		// The static counter gives each instance its own id, which appears in log text through
		// ToString.
		SocketId = socketId++;
	}
	/// <summary>
	/// Gets a value indicating whether this instance is connected.
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is connected; otherwise, <c>false</c>.
	/// </value>
	public bool isConnected {
		get {
			return mSocket != null && mSocket.Connected;
		}
	}
	/// <summary>
	/// 是否可读取数据
	/// 
	/// </summary>
	public bool isCanRead{
		get {
			// Poll waits 1 microsecond, so this check does not block.
			return isConnected && mSocket.Poll(1, SelectMode.SelectRead);
		}
	}
	/// <summary>
	/// 是否可发送数据
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is can write; otherwise, <c>false</c>.
	/// </value>
	public bool isCanWrite {
		get {
			return isConnected && mSocket.Poll(1, SelectMode.SelectWrite);
		}
	}
	
	/// <summary>
	/// 自动销毁
	/// </summary>
	~SocketClass(){
		// The finalizer calls close, so the listener may be notified when this object is
		// collected.
		close();
	}
	
	override public string ToString()
	{
		return string.Format("Socket<{0}>", SocketId);
	}

	/// <summary>
	/// 如果是局域网ping 100毫秒足够了
	/// 如果是WAN建议200毫秒, 50毫秒实在太小
	/// </summary>
	/// <returns>
	/// The ping.
	/// </returns>
	/// <param name='ip'>
	/// IP.
	/// </param>
	/// <param name='port'>
	/// Port.
	/// </param>
	public static bool Ping (string ip, int port) {
		try {
			IPAddress ipadd = IPAddress.Parse (ip);
			IPEndPoint port1 = new IPEndPoint (ipadd, port);

			// Any failure, including an unparsable address, is caught below and reported as false.
			TcpClient cl2 = TimeOutSocket.TryConnect (port1, 500);
			cl2.Close();
			return true;
		}catch (Exception exc){
			if (exc != null)
				Debugger.print (exc);
			return false;
		}
	}
	
	/// <summary>
	/// Connect the specified LocalIP and LocalPort.
	/// </summary>
	/// <param name='LocalIP'>
	/// Local I.
	/// </param>
	/// <param name='LocalPort'>
	/// Local port.
	/// </param>
	public  void connect(String LocalIP, int LocalPort) {
		this._localIP = LocalIP;
		this._LocalPort = LocalPort;
		
		this.BegianTime = Time.time;
		try{
			if(this.mSocket == null) {
				mSocket = new Socket(AddressFamily.InterNetwork, 
				                            SocketType.Stream, 
				                            ProtocolType.Tcp);
			}

			IPAddress ipadd = IPAddress.Parse(LocalIP);

			IPEndPoint port = new IPEndPoint(ipadd,LocalPort);
			
			mSocket.BeginConnect(
				port,
				new AsyncCallback(connectFinish)
				,mSocket);
			state = SocketState.SocketStateConnecting;
		}catch(Exception exceptionData) {
			Debugger.print(this + " Connect->Err connection close :: " + exceptionData.Message);
			mcl.failedConnection(this);
		}
	}
	
	/// <summary>
	/// Reconnect this instance.
	/// </summary>
	public  void reconnect() {
		if (mSocket != null) {
			try {
				// Passing true keeps the socket reusable for the BeginConnect below. If
				// disconnecting throws, a new socket is created instead.
				mSocket.Disconnect (true);
			} catch (Exception disconnectErr) {
				Debugger.print(this + " Reconnect->Disconnect :: " + disconnectErr.Message);
				mSocket.Close();
				mSocket = null;
			}
		}
		if(mSocket == null) {
			mSocket = new Socket(AddressFamily.InterNetwork, 
			                            SocketType.Stream, 
			                            ProtocolType.Tcp);
		}
		if(!mSocket.Connected) {
			try{
				IPAddress ipadd = IPAddress.Parse(_localIP);
				IPEndPoint port = new IPEndPoint(ipadd,_LocalPort); 
				mSocket.BeginConnect(
					port,
					new AsyncCallback(reconnectFinish)
					,mSocket);
				state = SocketState.SocketStateConnecting;
			}catch(Exception exceptionData) {
				Debugger.print(this + " Reconnect->Err connection close :: " + exceptionData.Message);
				mcl.failedReconnection(this);
			}
		}else{
			// Reached when Disconnect left the socket still connected. The listener is then told
			// the reconnect finished without connecting again.
			if(isConnected){
				state = SocketState.SocketStateSleeping;
				mcl.finishReconnection(this);
			}else{
				state = SocketState.SocketStateInit;
				mcl.failedReconnection(this);
			}
		}
	}
	
	/// <summary>
	/// Connects the finish.
	/// </summary>
	/// <param name='ar'>
	/// Ar.
	/// </param>
	private  void connectFinish(System.IAsyncResult ar) {
		if(isConnected) {
			state = SocketState.SocketStateSleeping;
			mcl.finishConnection(this);
			
		}else {
			state = SocketState.SocketStateInit;
			mcl.failedConnection(this);
		}
	}
	
	private  void reconnectFinish(System.IAsyncResult ar) {
		if(isConnected) {
			// A new connection must not parse stale partial bytes. Setting isReceive lets the next
			// send start a fresh receive loop.
			reReadSet ();
			isReceive = true;
			state = SocketState.SocketStateSleeping;
			mcl.finishReconnection (this);
			
		}else {
			state = SocketState.SocketStateInit;
			mcl.failedConnection (this);
		}
	}
	/// <summary>
	/// Disconnect the specified s.
	/// </summary>
	/// <param name='s'>
	/// S.
	/// </param>
	private void disconnect(Socket s){
		mcl.disconnect (this);
		state = SocketState.SocketStateInit;
	}
	/// <summary>
	/// Close this instance.
	/// </summary>
	public void close(){
		if (mSocket != null) {
			// Shutdown is skipped on a socket that is not connected, because Shutdown throws in
			// that case.
			if (isConnected) {
				//关闭接受和发送数据
				mSocket.Shutdown(SocketShutdown.Both);
			}
			//销毁Socket对象
			mSocket.Close();
			// The listener is notified and the state reset even when the socket was never
			// connected.
			disconnect(mSocket);
		}
	}
	/// <summary>
	/// Disconnect this instance.
	/// </summary>
	public void disconnect(){
		if(mSocket != null) {
			mSocket.Disconnect(true);
			disconnect(mSocket);
		}
	}
	
	/// <summary>
	/// Sends the data.
	/// </summary>
	/// <param name='pCMD'>
	/// P CM.
	/// </param>
	/// <param name='pJsonStr'>
	/// P json string.
	/// </param>
	public  void sendData(int pCMD, string pJsonStr) {
		// The state stays processing until a reply frame is parsed.
		this.state = SocketState.SocketStateProcessing;
		sendAPackage (pCMD, pJsonStr);
	}
	
	
	/// <summary>
	/// Sends a package.
	/// </summary>
	/// <param name='pCMD'>
	/// P CM.
	/// </param>
	/// <param name='pJsonStr'>
	/// P json string.
	/// </param>
	private  void sendAPackage (int pCMD, string pJsonStr) {
		//写消息的结构是先将消息由unicode--->utf8-->未压缩消息-->消息
		// -->加密-->压缩 --> buff[message] 

		int size = 1;
		//转换成UTF字节
		byte[] pJsonBuff = System.Text.Encoding.UTF8.GetBytes(pJsonStr);

		//加密
		byte[] desPJsonBuff = CryptTools.DesEncrypt(pJsonBuff, DES_KEY);

		//压缩
		byte[] compressBuff = CompressionHelper.Compress(desPJsonBuff);
		
		int compressBufferLength = compressBuff.Length;
		
		ArrayList package = new ArrayList();
		
		byte[] head0Buff = StreamClass.getBytes(HEAD0);
		package.Add (head0Buff);
		
		byte[] head1Buff = StreamClass.getBytes(HEAD1);
		package.Add (head1Buff);
		
		byte[] head2Buff = StreamClass.getBytes(HEAD2);
		package.Add (head2Buff);
		
		byte[] head3Buff = StreamClass.getBytes(HEAD3);
		package.Add (head3Buff);
		
		// The length covers the size field (4), the command and payload length for each record (8
		// × size), and the payload. It excludes the head bytes and this field. For 100 compressed
		// bytes and size 1 this gives 100 + 8 + 4 = 112.
		byte[] bodyLength = StreamClass.getBytes (compressBufferLength + 8 * size + 4);
		package.Add(bodyLength);
		
		byte[] sizeBuff = StreamClass.getBytes(size);
		package.Add(sizeBuff);	

		byte[] pCmdBuff = StreamClass.getBytes(pCMD);
		package.Add(pCmdBuff);	
		
		byte[] pJsonBuffLength =  StreamClass.getBytes(compressBufferLength) ;
		package.Add (pJsonBuffLength);
		
		byte[] pushData = compressBuff;
		package.Add (pushData);

		byte[] pkg = finalPackage(package);
		IAsyncResult iar = null;
		try {
			// If the socket is not writable, the frame is dropped and the listener is told the
			// connection failed.
			if (isCanWrite) {
				iar = mSocket.BeginSend(pkg, 0, pkg.Length, 0, new AsyncCallback(sendFinish), mSocket);
				Write_Data_Len += pkg.Length;
			} else {
				Debugger.print (this + " socket connected false!");
				mcl.failedConnection (this);
			}
		}catch(Exception e) {
			Debugger.print(this + " recive timeout!!!!" + e.Message);
			mcl.failedConnection(this);
		}
	}
	/// <summary>
	/// Finals the package.
	/// </summary>
	/// <returns>
	/// The package.
	/// </returns>
	/// <param name='package'>
	/// Package.
	/// </param>
	private byte[] finalPackage(ArrayList package){
		
		int totalByteLength = 0;
		
		foreach (byte[] b in package) {
			totalByteLength += b.Length;	
		}
		
		int callIndex = 0;
		byte[] pkg = new byte[totalByteLength];
		
		for (int i = 0; i < package.Count; i++) {
			byte[] b = (byte[])package[i];
			for (int j = 0; j < b.Length; j++) {
				pkg[callIndex] = b[j];
				callIndex++;
			}
		}
		return pkg;
	}
	
	/// <summary>
	/// send Finish
	/// </summary>
	/// <param name='ar'>
	/// Ar.
	/// </param>
	private  void sendFinish(System.IAsyncResult ar) {
		int byteRead = mSocket.EndSend(ar);
		
		// Only the first completed send starts the receive loop. After that, readBack keeps
		// issuing BeginReceive itself.
		if(isReceive){
			//start Receive Data
			mSocket.BeginReceive(mReceiveData, 
			                     0,
			                     mReceiveData.Length, 
			                     0,
			                     new AsyncCallback(readCallback),
			                     mSocket);
			isReceive = false;
		}
	}
	/// <summary>
	/// 重设读取标志
	/// </summary>
	private void reReadSet () {
		callFirsh = 0;
		callMessageLength = 0;
		callSize = 0;
	}
	/// <summary>
	/// Sets the call byte array.
	/// </summary>
	/// <param name='b'>
	/// B.
	/// </param>
	/// <param name='size'>
	/// Size.
	/// </param>
	private void setCallByteArray(byte[]b, int size){
		for (int i = 0; i < size; i++) {
			// Appends at callSize. The caller must keep callSize + size within callByteArray.
			callByteArray[callSize + i] = b[i];
		}
		callSize += size;
	}
	/// <summary>
	/// 一次性读取所有管线
	/// </summary>
	private void readCallback(System.IAsyncResult wait) {
		Socket s = (Socket) wait.AsyncState;
		int byteREAD;
		try {
			byteREAD = s.EndReceive(wait);
		} catch (Exception e) {
			Debugger.print(this + " receive error :: " + e.Message);
			mcl.faileReadData(this);
			return;
		}
		if(byteREAD > 0){
			//保存数据
			setCallByteArray(mReceiveData, byteREAD);

			readBack(s);
		}else{
			mcl.faileReadData(this);
		}
	}
	/// <summary>
	/// Reads the back.
	/// </summary>
	/// <param name='s'>
	/// S.
	/// </param>
	private void readBack(Socket s){
		// Parsing starts only once more than 32 bytes are buffered, so a frame shorter than that
		// stays buffered until more data arrives.
		if(callSize > 32) {
			//readHead
			readHead(callByteArray);
			//头(4) + 长度(4) + 命令数(4) 至少12, 且整帧必须能放入缓冲区
			if (callMessageLength < 12 || callMessageLength > callByteArray.Length) {
				Debugger.print(this + " invalid message length :: " + callMessageLength);
				reReadSet ();
				mcl.faileReadData(this);
				return;
			}
			//read Body
			if ( callSize >= callMessageLength)
			{
				// After a full frame is cut out, any following bytes move to the front of the
				// buffer. The recursive call then parses further complete frames that arrived in
				// the same read.
				byte[] parseByteArray = reSetData(callMessageLength);
				parseData(parseByteArray);
				//递归
				readBack (s);

				Read_Data_Len += parseByteArray.Length;
				return;
			}
		}
		// This caps the read so setCallByteArray never writes past the end of callByteArray.
		int receiveCount = Math.Min(mReceiveData.Length, callByteArray.Length - callSize);
		s.BeginReceive(mReceiveData,
		               0,
		               receiveCount,
		               0,
		               new AsyncCallback(readCallback),
		               s);
	}
	/// <summary>
	/// Res the size of the set data.
	/// </summary>
	/// <returns>
	/// The set data.
	/// </returns>
	/// <param name='length'>
	/// Length.
	/// </param>
	private byte[] reSetData(int length) {
		byte[] parseBytes = new byte[length];
		// Bytes past the current frame belong to the next frame and are kept.
		byte[] nextBytes = new byte[callSize - length];
		for (int i = 0; i < callSize; i++) {
			if (i < length) {
				parseBytes[i] = callByteArray[i];
			} else {
				nextBytes[i - length] = callByteArray[i];
			}
		}
		// Clearing callFirsh here makes readHead read a fresh header for the next frame.
		reReadSet ();
		//保存下次数据
		setCallByteArray (nextBytes, nextBytes.Length);
		return parseBytes;
	}
	/// <summary>
	/// Reads the head.
	/// </summary>
	/// <param name='reData'>
	/// Re data.
	/// </param>
	private void readHead(byte[] reData) {
		// callFirsh stops the header from being read again while the body of the same frame is
		// still arriving.
		if (callSize > 32 && callFirsh == 0) {
			//获取头具体依据是HEAD HEAD HEAD HEAD
			//现在已修正为直接读取长度就可
			StreamClass stream = new StreamClass(reData);
			byte head0 = stream.readByte();
			byte head1 = stream.readByte();
			byte head2 = stream.readByte();
			byte head3 = stream.readByte();

			for (bool b = false; !b; b = true) {
				if (head0 != HEAD0 || head1 != HEAD1 
				    || head2 != HEAD2 || head3 != HEAD3) {
					break;
				}
			}
			
			int messageLength = stream.readInt();
			// The sent length excludes the 4 head bytes and the 4-byte length field itself, so 8
			// is added back to get the whole frame. With size 1 and 100 compressed bytes, the
			// field holds 112 and the frame is 120 bytes.
			callMessageLength = messageLength + 8;//留给服务器8
			callFirsh = 1;
		}
	}
	/// <summary>
	/// parseData in the specified b.
	/// 注：当为了效率竟然没有自动化开启线程时
	/// </summary>
	/// <param name='b'>
	/// If set to <c>true</c> b.
	/// </param>
	private void parseData(byte[] b) {
		StreamClass stream = new StreamClass(b);
		//简单判断
		byte HEAD0 = stream.readByte();
		byte HEAD1 = stream.readByte();
		byte HEAD2 = stream.readByte();
		byte HEAD3 = stream.readByte();

		for (bool x = false; !x; x = true) {
			if (HEAD0 != SocketClass.HEAD0 || HEAD1 != SocketClass.HEAD1 
			    || HEAD2 != SocketClass.HEAD2 || HEAD3 != SocketClass.HEAD3) {
				break;
			}
		}
				

		//Message的长度去掉HEAD和HEAD的长度
		int messageLength = stream.readInt();
		// Each of the size records is a command int, a length int and that many payload bytes.
		// They are read in order from one frame.
		int size = stream.readInt();

		//+8的原因是：CMDType占4位和cjsonlength占4位；这样才能获取得 json
		for (int i = 0; i < size; i++) {
			//获取命令
			int pCMD = stream.readInt();
			//获取长度
			int length = stream.readInt();
			
			string finalString = CryptTools.DesDecrypt(stream.readUTF8(length), DES_KEY);
			
			mcl.receiveJSON(this, pCMD, finalString);
		}
		// The state returns to sleeping only after every record in the frame has been handed to
		// the listener.
		state = SocketState.SocketStateSleeping;
	}
}
