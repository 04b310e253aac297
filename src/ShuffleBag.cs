/*
 * Hands out stored integers at random without repeats until each entry has been drawn once, then
 * reshuffles for a new round. The cursor marks the end of the part not yet drawn, and Next and
 * Remove both draw from it.
 */
using System;
using System.Collections.Generic;

public class ShuffleBag {
	public List<int> m_Data = new List<int>();

    private int m_Cursor = -1;
    Random m_Gen = new Random();

	~ShuffleBag() {
		m_Data.Clear();
		m_Data = null;
	}

	#region List Methods
	/// <summary>
	/// Fisher–Yates shuffle: each position from the end swaps with a random position at or before
	/// it.
	/// </summary>
	public void ShuffleList() {
		
        Random rnd = new Random();

		for (int i = m_Data.Count - 1; i > 0; i--)
        {
            int j = rnd.Next(i + 1);

			int temp = m_Data[i];
			m_Data[i] = m_Data[j];
			m_Data[j] = temp;

        }
    }
    #endregion

    public void Clear() {
		m_Data.Clear();
		m_Cursor = -1;
	}

	public bool IsEmpty() {
		return m_Data.Count == 0;
	}

	public void Add(int a_Item) {
		Add(a_Item, 1);
	}

	public void Add(int a_Item, int a_Quantity) {
		if (a_Quantity > 0)	{
			for (int i = 0; i < a_Quantity; ++i) {
				m_Data.Add(a_Item);
			}
		}
	}

	/// <summary>
	/// Returns -1 when empty. Example with 3 entries and the cursor at 2: a random index 0 is
	/// swapped with index 2, that value is returned and the cursor drops to 1.
	/// </summary>
	public int Next() {
		if (IsEmpty()) {
			return -1;
		}

		// Once the cursor has run down, the whole list is reshuffled and the cursor is reset to
		// the last index, and the draw is made from the refilled bag.
		if (m_Cursor < 0) {
			m_Cursor = (m_Data.Count - 1);
			ShuffleList();
			return Next();
		}

		int randomIndex = m_Gen.Next(m_Cursor + 1);
		int item = m_Data[randomIndex];
		m_Data[randomIndex] = m_Data[m_Cursor];
		m_Data[m_Cursor] = item;
		--m_Cursor;

		return item;
	}

	/// <summary>
	/// Draws like Next, then deletes the first entry equal to the drawn value.
	/// </summary>
	public int Remove() {
		if (IsEmpty()) {
			return -1;
		}

		if (m_Cursor < 0) {
			m_Cursor = (m_Data.Count - 1);
			ShuffleList();
			return Remove();
		}

		int randomIndex = m_Gen.Next(m_Cursor + 1);
		int item = m_Data[randomIndex];
		m_Data[randomIndex] = m_Data[m_Cursor];
		m_Data[m_Cursor] = item;
		--m_Cursor;

		m_Data.Remove(item);

		return item;
	}

	public override string ToString() {
		string debugString = string.Empty;

		for (int i = 0; i < m_Data.Count; ++i) {
			debugString += ", " + m_Data[i].ToString();
		}

		return debugString;
	}
}
