using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// One TCP connection to a host of the game's server. A frame is [int32 length of the rest]
/// [uint16 message id][uint32 reply code][the message's fields], little-endian. Connecting,
/// reading and writing run off the main thread; what they bring is queued, and NetworkManager.Update
/// takes it with Poll on the main thread.
/// </summary>
[Serializable]
public class GameClient
{
	public const int EVENT_CONNECTED = 1;

	public const int EVENT_CONNECT_FAIL = 2;

	public const int EVENT_MESSAGE = 3;

	public const int EVENT_CLOSED = 4;

	[Serializable]
	public class NetEvent
	{
		public int mType;

		public int mMsgId;

		public uint mCode;

		public BinaryReader mReader;
	}

	private const int HEAD_LENGTH = 6;

	private TcpClient mSocket = new TcpClient();

	private ConcurrentQueue<NetEvent> mEvents = new ConcurrentQueue<NetEvent>();

	// Each send waits for the one before, so frames go out in the order they were sent.
	private System.Threading.Tasks.Task mSending = System.Threading.Tasks.Task.CompletedTask;

	private bool mClosed;

	virtual public void Connect(string ip, int port)
	{
		Thread thread = new Thread(delegate() { Run(ip, port); });
		thread.IsBackground = true;
		thread.Start();
	}

	virtual public void SendData(int msgId, NetMessage msg)
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(0);
		writer.Write((ushort)msgId);
		writer.Write(0u);
		msg.Write(writer);
		byte[] frame = stream.ToArray();
		BinaryPrimitives.WriteInt32LittleEndian(frame, frame.Length - 4);
		mSending = mSending.ContinueWith(delegate(System.Threading.Tasks.Task before) { Send(frame); });
	}

	/// <summary>
	/// The next thing that came in, or null; nothing once the client is closed.
	/// </summary>
	virtual public NetEvent Poll()
	{
		NetEvent e;
		if (mClosed || !mEvents.TryDequeue(out e))
		{
			return null;
		}
		return e;
	}

	/// <summary>
	/// A reply from the host, on the main thread.
	/// </summary>
	virtual public void OnReceive(int msgId, uint msgCode, BinaryReader reader)
	{
	}

	virtual public void Close()
	{
		mClosed = true;
		mSocket.Close();
	}

	private void Run(string ip, int port)
	{
		NetworkStream stream;
		try
		{
			mSocket.Connect(ip, port);
			stream = mSocket.GetStream();
		}
		catch (Exception)
		{
			Post(EVENT_CONNECT_FAIL, 0, 0, null);
			return;
		}
		Post(EVENT_CONNECTED, 0, 0, null);
		try
		{
			BinaryReader reader = new BinaryReader(stream);
			while (true)
			{
				int length = reader.ReadInt32();
				int msgId = reader.ReadUInt16();
				uint code = reader.ReadUInt32();
				byte[] body = reader.ReadBytes(length - HEAD_LENGTH);
				if (body.Length < length - HEAD_LENGTH)
				{
					break;
				}
				Post(EVENT_MESSAGE, msgId, code, new BinaryReader(new MemoryStream(body)));
			}
		}
		catch (Exception)
		{
		}
		Post(EVENT_CLOSED, 0, 0, null);
	}

	private void Send(byte[] frame)
	{
		try
		{
			mSocket.GetStream().Write(frame, 0, frame.Length);
		}
		catch (Exception)
		{
			// A connection that broke is reported by the reading side.
		}
	}

	private void Post(int type, int msgId, uint code, BinaryReader reader)
	{
		NetEvent e = new NetEvent();
		e.mType = type;
		e.mMsgId = msgId;
		e.mCode = code;
		e.mReader = reader;
		mEvents.Enqueue(e);
	}
}
