using System;
using System.Text;

[Serializable]
public class StringEx
{
	/// <summary>
	/// Fills the {0}, {1}... marks of format with the values. The values may also come as one
	/// array of any element type (new int[] { a, b }, new float[] { r }...), which is spread.
	/// </summary>
	public static string ComposeString(string format, params object[] args)
	{
		if (args.Length == 1 && args[0] is Array && !(args[0] is byte[]))
		{
			Array array = (Array)args[0];
			args = new object[array.Length];
			array.CopyTo(args, 0);
		}
		return string.Format(format, args);
	}

	/// <summary>
	/// Text sent as UTF-16 bytes (little endian), as the server's message titles come.
	/// </summary>
	public static string FromUnicodeByte(byte[] bytes)
	{
		return Encoding.Unicode.GetString(bytes).TrimEnd('\0');
	}

	/// <summary>
	/// Each byte's value joined by dots, e.g. a version { 1, 0, 2, 5 } gives "1.0.2.5".
	/// </summary>
	public static string GetByteArrayValueString(byte[] bytes)
	{
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < bytes.Length; i++)
		{
			if (i > 0)
			{
				text.Append('.');
			}
			text.Append(bytes[i]);
		}
		return text.ToString();
	}

	/// <summary>
	/// True when every character is a decimal digit (and there is at least one).
	/// </summary>
	public static bool StringIsNumber(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return false;
		}
		foreach (char c in str)
		{
			if (c < '0' || c > '9')
			{
				return false;
			}
		}
		return true;
	}
}
