using System;
using System.IO;

/// <summary>
/// Message 5002 to the game host: the player's name, mobile number and new best score. Encode
/// scrambles the fields with a key set from IEMKeysManager (each byte XORed with the key's bytes in
/// turn), and the host unscrambles them with the same set; the frame carries the scrambled bytes.
/// </summary>
[Serializable]
public class C2G_UploadScore : NetMessage
{
	private string mName;

	private string mMobile;

	private uint mScore;

	private byte[] mData;

	virtual public void SetData(string name, string mobile, uint score)
	{
		mName = name;
		mMobile = mobile;
		mScore = score;
	}

	virtual public void Encode(byte[] keys)
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(mName);
		writer.Write(mMobile);
		writer.Write(mScore);
		mData = stream.ToArray();
		for (int i = 0; i < mData.Length; i++)
		{
			mData[i] ^= keys[i % keys.Length];
		}
	}

	public override void Write(BinaryWriter writer)
	{
		writer.Write(mData.Length);
		writer.Write(mData);
	}
}
