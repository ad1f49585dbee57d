/*
 * Radio button answer widget. Init writes the answer texts into the label slots. Each toggle
 * change records that toggle's on/off state by name, rebuilds Data as comma-joined "1"/"0" flags,
 * and turns the page's next button on once any flag is on.
 */
namespace UIQuestionnaire
{
    // ラジオボタン型回答クラス
    public class RadioButton : AnswerTypeBase
    {

        // ラジオボタン型回答欄
        [UnityEngine.SerializeField]
        private UILabel[] answer_labels = null;
        // 呼び出し元
        private QuestionnairePage parentobj = null;

        /// <summary>
        /// Keyed by the toggle's GameObject name, so toggles need distinct names. An entry appears
        /// only after its toggle first reports a change.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> datas = new System.Collections.Generic.Dictionary<string, string>();

        // 回答のリターン
        public string Data { get; private set; }

        // ラジオボタン型回答の初期化
        public void Init(QuestionnairePage parent,string[] answers)
        {

            parentobj = parent;
            // 回答文をセットする
            for (int i = 0; i < answer_labels.Length && i < answers.Length; i++)
            {
                answer_labels[i].text = answers[i];
            }
        }


        // ラジオボタン型の選択
        public void OnRadioButton(UIToggle selected)
        {
            // ボタンの押下状態の取得
            if (datas.ContainsKey(selected.name) == false)
            {
                datas.Add(selected.name, selected.value ? "1" : "0");
            }
            else
            {
                datas[selected.name] = selected.value ? "1" : "0";
            }

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            foreach (System.Collections.Generic.KeyValuePair<string, string> pair in datas)
            {
                builder.Append(pair.Value);
                builder.Append(",");
            }
            // Each flag is followed by a comma and the last comma is trimmed, so one toggle that
            // is on gives "1".
            Data = builder.ToString().TrimEnd(',');
            // The next button is only ever turned on here; switching every toggle off does not
            // turn it off again.
            if (Data.Contains("1"))
            {
                parentobj.NextButtonActive(true);
            }


        }


    }


}
