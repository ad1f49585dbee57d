using UnityEngine;

/// <summary>
/// ゲーム拡張機能
/// </summary>
public static class GameExtension
{
    /// <summary>
    /// 値の判定を行う
    /// </summary>
    /// <param name="self">該当値</param>
    /// <param name="values">判定値</param>
    /// <returns>判定値</returns>
	public static bool CheckInteger(this int self, params int[] values)
	{
        // True if self equals any listed value, e.g. 3.CheckInteger(1, 3, 5) is true; with no
        // values it is false.
        bool returnFlag = false;
        for (int i = 0; i < values.Length; i++)
        {
            // Keeps checking after a match; the result is the same either way.
            returnFlag |= self == values[i];
        }
		return returnFlag;
	}
}
