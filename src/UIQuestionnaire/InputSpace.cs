/*
 * Free-text answer field that clears its input on Init. It then shows or hides the page's next
 * button as the text becomes non-empty or empty.
 */
namespace UIQuestionnaire
{
    // 自由記述型回答クラス
    public class InputSpace : AnswerTypeBase
    {
        // 入力欄
        [UnityEngine.SerializeField]
        private UIInput input = null;
        // 呼び出し元
        private QuestionnairePage parentobj = null;

        // 回答のリターン
        public string Data
        {
            get { return input.value; }
        }

        // 自由記述型回答の初期化
        public void Init(QuestionnairePage parent)
        {
            parentobj = parent;
            input.value = string.Empty;
        }

        // 入力時(空でなければ次へボタンを出す)
        public void OnInput()
        {
            // Init must run first, because parentobj is null until then.
            parentobj.NextButtonActive(!string.IsNullOrEmpty(input.value));
        }
    }
}
