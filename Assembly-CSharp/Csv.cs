using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a comma separated table from Resources/ cell by cell: each Read* takes the next cell of
/// the current row, NextLine moves to the next row. Blank lines are skipped; a cell may be quoted
/// to hold commas ("a, b"). A cell past the end of a short row reads as 0 or an empty string.
/// </summary>
[Serializable]
public class Csv
{
	private List<string[]> mRows;

	private int mRow;

	private int mCol;

	public Csv(string path)
	{
		mRows = new List<string[]>();
		// Resources paths carry no extension, so "config/Version/Version.csv" loads "config/Version/Version".
		string assetPath = path.EndsWith(".csv") ? path.Substring(0, path.Length - 4) : path;
		TextAsset asset = Resources.Load(assetPath) as TextAsset;
		if (asset != null)
		{
			Parse(asset.text);
		}
	}

	virtual public bool CanRead()
	{
		return mRows != null && mRow < mRows.Count;
	}

	virtual public void NextLine()
	{
		mRow++;
		mCol = 0;
	}

	virtual public string ReadString()
	{
		if (!CanRead() || mCol >= mRows[mRow].Length)
		{
			mCol++;
			return string.Empty;
		}
		return mRows[mRow][mCol++];
	}

	virtual public int ReadInt()
	{
		int val = 0;
		int.TryParse(ReadString().Trim(), out val);
		return val;
	}

	virtual public uint ReadUInt()
	{
		uint val = 0;
		uint.TryParse(ReadString().Trim(), out val);
		return val;
	}

	virtual public float ReadFloat()
	{
		float val = 0f;
		float.TryParse(ReadString().Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val);
		return val;
	}

	virtual public void Close()
	{
		mRows = null;
		mRow = 0;
		mCol = 0;
	}

	private void Parse(string text)
	{
		string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
		foreach (string line in lines)
		{
			if (line.Trim().Length == 0)
			{
				continue;
			}
			mRows.Add(SplitLine(line));
		}
	}

	private static string[] SplitLine(string line)
	{
		List<string> cells = new List<string>();
		System.Text.StringBuilder cell = new System.Text.StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
				{
					cell.Append('"');
					i++;
				}
				else if (c == '"')
				{
					quoted = false;
				}
				else
				{
					cell.Append(c);
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				cells.Add(cell.ToString());
				cell.Length = 0;
			}
			else
			{
				cell.Append(c);
			}
		}
		cells.Add(cell.ToString());
		return cells.ToArray();
	}
}
