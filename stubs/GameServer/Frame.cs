// Stands in for the game's server: its frames, as the client's GameClient writes them:
// [int32 length of the rest][uint16 message id][uint32 reply code][fields], little-endian, the
// fields as BinaryWriter writes them (strings length-prefixed UTF-8).
using System.Buffers.Binary;
using System.IO;

namespace GameServerStandIn
{
	public class Frame
	{
		public int MsgId;

		public uint Code;

		public BinaryReader Body;

		/// <summary>The next frame, or null when the peer has closed.</summary>
		public static Frame Read(BinaryReader reader)
		{
			int length;
			try
			{
				length = reader.ReadInt32();
			}
			catch (EndOfStreamException)
			{
				return null;
			}
			Frame frame = new Frame();
			frame.MsgId = reader.ReadUInt16();
			frame.Code = reader.ReadUInt32();
			frame.Body = new BinaryReader(new MemoryStream(reader.ReadBytes(length - 6)));
			return frame;
		}

		/// <summary>A frame to send: write the fields to Writer, then take Bytes().</summary>
		public static Frame Reply(int msgId, uint code)
		{
			Frame frame = new Frame();
			frame.MsgId = msgId;
			frame.Code = code;
			frame.mStream = new MemoryStream();
			frame.Writer = new BinaryWriter(frame.mStream);
			frame.Writer.Write(0);
			frame.Writer.Write((ushort)msgId);
			frame.Writer.Write(code);
			return frame;
		}

		public BinaryWriter Writer;

		private MemoryStream mStream;

		public byte[] Bytes()
		{
			byte[] bytes = mStream.ToArray();
			BinaryPrimitives.WriteInt32LittleEndian(bytes, bytes.Length - 4);
			return bytes;
		}
	}
}
