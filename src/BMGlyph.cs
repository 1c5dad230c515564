/*
 * Stores one bitmap-font glyph's atlas rectangle, drawing offsets, advance and kerning. Kerning is
 * a flat list of previous-character and amount pairs, which the get and set methods walk two
 * entries at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BMGlyph
{
	public int index;

	public int x;

	public int y;

	public int width;

	public int height;

	public int offsetX;

	public int offsetY;

	public int advance;

	public int channel;

	public List<int> kerning;

	public int GetKerning(int previousChar)
	{
		if (this.kerning != null && previousChar != 0)
		{
			int i = 0;
			int count = this.kerning.Count;
			while (i < count)
			{
				if (this.kerning[i] == previousChar)
				{
					return this.kerning[i + 1];
				}
				i += 2;
			}
		}
		return 0;
	}

	public void SetKerning(int previousChar, int amount)
	{
		if (this.kerning == null)
		{
			this.kerning = new List<int>();
		}
		for (int i = 0; i < this.kerning.Count; i += 2)
		{
			if (this.kerning[i] == previousChar)
			{
				this.kerning[i + 1] = amount;
				return;
			}
		}
		this.kerning.Add(previousChar);
		this.kerning.Add(amount);
	}

	/// <summary>
	/// Right and bottom are taken before the left and top clips, so later clips use the original
	/// edges; e.g. x=2, width=10, xMin=5 gives x=5, width=7, offsetX up by 3.
	/// </summary>
	public void Trim(int xMin, int yMin, int xMax, int yMax)
	{
		int right = this.x + this.width;
		int bottom = this.y + this.height;
		if (this.x < xMin)
		{
			int dx = xMin - this.x;
			this.x += dx;
			this.width -= dx;
			this.offsetX += dx;
		}
		if (this.y < yMin)
		{
			int dy = yMin - this.y;
			this.y += dy;
			this.height -= dy;
			this.offsetY += dy;
		}
		if (right > xMax)
		{
			this.width -= right - xMax;
		}
		if (bottom > yMax)
		{
			this.height -= bottom - yMax;
		}
	}
}
