/*
 * Keeps the backlog label's height matched to its text: Update compares the label text with the
 * last copy it saw and, on any change, ResizeHeight estimates the wrapped line count and sets the
 * height. BackLogActive only shows or hides the panel root.
 */
using UnityEngine;

public class UI_BackLog : MonoBehaviour
{
	public GameObject obj;
	public UILabel label_log;
	public GameObject close;
	string beforeText = string.Empty;

	void Update()
	{
		//テキスト文章が変化したらサイズ変動
		if (label_log.text != beforeText)
		{
			ResizeHeight();
			beforeText = label_log.text;
		}
	}

	void ResizeHeight()
	{
		int line_amount = 1;//行数
		int cntr = 0;//文字数をラベルの文字数で割ったカウンタ
		int wordSize = (label_log.fontSize + label_log.spacingX);//label_logの文字サイズ

		//ラベルの横サイズが文字サイズで割り切れなかったら端数を捨てる
		int labelWidhtCnt = label_log.width / wordSize;
		var words = label_log.text;

		for (int i = 0; i < words.Length; i++)
		{
			//改行したならラインカウントを上げて吸収文字数を0にする
			if (words[i] == '\n')
			{
				cntr = 0;
				line_amount++;
				continue;
			}
			//改行でなければ文字数を足していく
			cntr += 1;

			//文字数が最大文字数を超えたら
			if (cntr >= labelWidhtCnt)
			{
				//吸収文字数を0にして行数を上げる
				cntr = 0;
				// Example: width 300, fontSize 28 and spacingX 2 give 10 characters per line, so
				// 25 characters with no newline count 1 + 2 = 3 lines.
				line_amount++;
			}

		}
		//ラベルの縦の高さを(文字サイズ + 行間) * 行数に設定
		label_log.height = (label_log.fontSize + label_log.spacingY) * line_amount;
	}

	public void BackLogActive(bool enable)
	{
		obj.SetActive(enable);
	}
}
