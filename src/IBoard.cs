using UnityEngine;

/// <summary>
/// interface for something that can have text
/// </summary>
interface IBoard {
	void SetText(string str);
	string GetText();
}
