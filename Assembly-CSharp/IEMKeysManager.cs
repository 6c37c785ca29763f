using System;

/// <summary>
/// The key sets that scramble what the client uploads (C2G_UploadScore.Encode). A set is 16 bytes
/// drawn from its id by a linear congruential sequence, so the game host, which knows the same
/// rule, can read the upload back.
/// </summary>
[Serializable]
public class IEMKeysManager : Singleton<IEMKeysManager>
{
	private const int KEY_LENGTH = 16;

	virtual public byte[] GetKeys(int id)
	{
		byte[] keys = new byte[KEY_LENGTH];
		uint seed = (uint)id;
		for (int i = 0; i < KEY_LENGTH; i++)
		{
			seed = seed * 1103515245u + 12345u;
			keys[i] = (byte)(seed >> 16);
		}
		return keys;
	}
}
