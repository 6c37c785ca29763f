using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Walks an XML config from Resources/ with a current node, its parent and a current child.
/// FindNode looks for the next sibling of that name after the current node; FindChildNode for the
/// next child of the current node after the current child (starting at the root element when
/// there is no current node). IntoNode makes the current node the parent and the current child
/// (if any) the current node; OutNode steps back. Attributes and data are read from the current
/// node (GetAttrib_*, GetData*) or the current child (GetChildAttrib*, GetChildData*).
/// </summary>
[Serializable]
public class ConfigXml
{
	private XmlDocument mDoc;

	private XmlNode mParent;

	private XmlElement mPos;

	private XmlElement mChild;

	public ConfigXml(string path)
	{
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("Can't load config " + path);
			return;
		}
		try
		{
			mDoc = new XmlDocument();
			mDoc.LoadXml(asset.text);
		}
		catch (XmlException e)
		{
			Debug.LogError("Bad config " + path + ": " + e.Message);
			mDoc = null;
		}
		ResetPos();
	}

	virtual public bool IsValid()
	{
		return mDoc != null && mDoc.DocumentElement != null;
	}

	virtual public void ResetPos()
	{
		mParent = mDoc;
		mPos = null;
		mChild = null;
	}

	virtual public bool FindNode(string name)
	{
		if (mParent == null)
		{
			return false;
		}
		XmlElement elem = NextElement(mParent, mPos, name);
		if (elem == null)
		{
			return false;
		}
		mPos = elem;
		mChild = null;
		return true;
	}

	virtual public bool FindChildNode(string name)
	{
		// With no current node the search starts under the first element at this level.
		if (mPos == null && !FindNode(null))
		{
			return false;
		}
		XmlElement elem = NextElement(mPos, mChild, name);
		if (elem == null)
		{
			return false;
		}
		mChild = elem;
		return true;
	}

	/// <summary>
	/// Fails with no current node, or when the current node has no child elements to enter.
	/// </summary>
	virtual public bool IntoNode()
	{
		if (mPos == null)
		{
			return false;
		}
		if (mChild == null && NextElement(mPos, null, null) == null)
		{
			return false;
		}
		mParent = mPos;
		mPos = mChild;
		mChild = null;
		return true;
	}

	virtual public bool OutNode()
	{
		XmlElement parent = mParent as XmlElement;
		if (parent == null)
		{
			return false;
		}
		mChild = mPos;
		mPos = parent;
		mParent = parent.ParentNode;
		return true;
	}

	virtual public bool FindAndEnterNode(string name)
	{
		return FindChildNode(name) && IntoNode();
	}

	virtual public string GetData()
	{
		return mPos == null ? string.Empty : mPos.InnerText.Trim();
	}

	virtual public int GetData_Int(int defaultVal = 0)
	{
		return ToInt(mPos == null ? null : GetData(), defaultVal);
	}

	virtual public uint GetData_UInt(uint defaultVal = 0)
	{
		return ToUInt(mPos == null ? null : GetData(), defaultVal);
	}

	virtual public int GetChildData_Int(int defaultVal = 0)
	{
		return ToInt(mChild == null ? null : mChild.InnerText.Trim(), defaultVal);
	}

	virtual public string GetAttrib_String(string name)
	{
		return Attrib(mPos, name) ?? string.Empty;
	}

	virtual public int GetAttrib_Int(string name, int defaultVal = 0)
	{
		return ToInt(Attrib(mPos, name), defaultVal);
	}

	virtual public uint GetAttrib_UInt(string name, uint defaultVal = 0)
	{
		return ToUInt(Attrib(mPos, name), defaultVal);
	}

	/// <summary>
	/// A list such as "60,75.5,90"; a missing attribute gives one element holding the default.
	/// </summary>
	virtual public float[] GetAttrib_FloatArray(string name, float defaultVal)
	{
		string text = Attrib(mPos, name);
		if (string.IsNullOrEmpty(text))
		{
			return new float[] { defaultVal };
		}
		string[] parts = text.Split(',');
		float[] result = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			result[i] = ToFloat(parts[i], defaultVal);
		}
		return result;
	}

	virtual public string GetChildAttrib(string name)
	{
		return Attrib(mChild, name) ?? string.Empty;
	}

	virtual public int GetChildAttrib_Int(string name, int defaultVal = 0)
	{
		return ToInt(Attrib(mChild, name), defaultVal);
	}

	virtual public float GetChildAttrib_Float(string name, float defaultVal = 0f)
	{
		return ToFloat(Attrib(mChild, name), defaultVal);
	}

	/// <summary>
	/// The next element under parent after the given one (from the first when null), of that name
	/// when a name is given.
	/// </summary>
	private static XmlElement NextElement(XmlNode parent, XmlElement after, string name)
	{
		XmlNode node = after == null ? parent.FirstChild : after.NextSibling;
		for (; node != null; node = node.NextSibling)
		{
			XmlElement elem = node as XmlElement;
			if (elem != null && (name == null || elem.Name == name))
			{
				return elem;
			}
		}
		return null;
	}

	private static string Attrib(XmlElement elem, string name)
	{
		if (elem == null || !elem.HasAttribute(name))
		{
			return null;
		}
		return elem.GetAttribute(name);
	}

	private static int ToInt(string text, int defaultVal)
	{
		int val;
		return text != null && int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : defaultVal;
	}

	private static uint ToUInt(string text, uint defaultVal)
	{
		uint val;
		return text != null && uint.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : defaultVal;
	}

	private static float ToFloat(string text, float defaultVal)
	{
		float val;
		return text != null && float.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out val) ? val : defaultVal;
	}
}
