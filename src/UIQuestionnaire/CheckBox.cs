namespace UIQuestionnaire
{
    // チェックボックス型回答クラス
    // 各トグルの状態をラジオボタン型と同じく記録する(トグルからは OnRadioButton を呼ぶ)
    public class CheckBox : RadioButton
    {
    }
}
