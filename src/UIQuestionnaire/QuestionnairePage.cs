/*
 * One page of a questionnaire. Init takes the question, its answer texts and a tag that picks the
 * answer widget. It then finds the child named after the chosen AnswerType and initialises the
 * matching CheckBox, RadioButton or InputSpace, which can call back through NextButtonActive to
 * the owning QuestionnaireBase. Data later reads the answer string from whichever widget is in
 * use. Cache must have run before Init, because Init uses CacheTransform; Awake takes care of this
 * when the object is active.
 */
namespace UIQuestionnaire
{
    // アンケートページクラス
    public class QuestionnairePage : UnityEngine.MonoBehaviour
    {
        // 回答タイプ(0:First 1:CheckBox 2:RadioButton 3:InputSpace 4:Transmission 5:LastPageの6型)
        public enum AnswerType { FirstPage = 0, CheckBox, RadioButton, InputSpace, Transmission, LastPage }
        /// <summary>
        /// This is set in the Inspector. Init reads it to decide whether to write the question
        /// label and then replaces it based on the tag.
        /// </summary>
        [UnityEngine.SerializeField]
        private AnswerType type = AnswerType.FirstPage;

        // 設問文面ラベル
        [UnityEngine.SerializeField]
        private UILabel question_label = null;

        // アンケート本体オブジェクト
        private QuestionnaireBase parentobj = null;


        //--------------------------------------------------------------------
        // 回答欄 
        //--------------------------------------------------------------------
        // チェックボックス型回答欄
        private CheckBox checkbox = null;
        // ラジオボタン型回答欄
        private RadioButton radiobutton = null;
        // 自由記述型回答欄
        private InputSpace input = null;

        // アルファアニメーション
        private AnimatedAlpha alpha = null;
        //---------------------------------------------------------------------

        // 回答済みフラグ
        private bool cache_flag = false;

        //---------------------------------------------------------------------

        // 回答の記録を取得するためのプロパティ
        public AnswerType Type
        {
            get { return type; }
        }
        public string Data
        {
            get
            {
                // FirstPage, Transmission and LastPage give an empty string. The other types read
                // the widget stored by Init, so they require Init to have run.
                string data = string.Empty;
                if (type == AnswerType.CheckBox)
                {
                    data = checkbox.Data;
                }
                else if (type == AnswerType.RadioButton)
                {
                    data = radiobutton.Data;
                }
                else if (type == AnswerType.InputSpace)
                {
                    data = input.Data;
                }
                return data;
            }
        }

        // Activeプロパティ
        public bool IsActive
        {
            get { return CacheGameObject.activeSelf; }
            set { CacheGameObject.SetActive(value); }
        }

        // Cache変数
        public UnityEngine.GameObject CacheGameObject { get; private set; }
        public UnityEngine.Transform CacheTransform { get; private set; }

        //========================================================================

        // Awake
        private void Awake()
        {
            // Cache変数のセット
            Cache();
        }

        // Cache変数のセット(初回呼び出し時に各コンポーネントを取得して保持)
        public void Cache()
        {
            // Repeat calls return at once and keep the first references.
            if (cache_flag) return;

            CacheGameObject = gameObject;
            CacheTransform = transform;

            // アルファアニメーションの取得
            alpha = CacheGameObject.GetComponent<AnimatedAlpha>();

            cache_flag = true;
        }

        // アンケート設問の初期化
        public void Init(QuestionnaireBase parent,string tag, string question, string[] answers)
        {
            // アンケート本体
            parentobj = parent;
            // 質問文
            if (type != AnswerType.FirstPage && type != AnswerType.LastPage && type != AnswerType.Transmission)
            {
                // The label is written only when the Inspector type is not FirstPage, LastPage or
                // Transmission. This check uses the type before the tag below replaces it.
                question_label.text = question;
            }
          
            // Any tag other than the exact check box and radio button strings, null included,
            // turns the page into a free-text InputSpace.
            if (tag == "チェックボックス")
            {
                type = AnswerType.CheckBox;
            }
            else if (tag == "ラジオボタン")
            {
                type = AnswerType.RadioButton;
            }
            else
            {
                type = AnswerType.InputSpace;
            }
            // 回答タイプを取得
           UnityEngine.Transform anstype = CacheTransform.Find(type.ToString());
            // 回答欄を初期化
            if (type == AnswerType.CheckBox)
            {
                checkbox = anstype.GetComponent<CheckBox>();
                checkbox.Init(this, answers);
                // The widget is made active only after it has been filled with answers.
                checkbox.IsActive = true;
            }
            else if (type == AnswerType.RadioButton)
            {
                radiobutton = anstype.GetComponent<RadioButton>();
                radiobutton.Init(this, answers);
                radiobutton.IsActive = true;
            }
            else if (type == AnswerType.InputSpace)
            {
                input = anstype.GetComponent<InputSpace>();
                input.Init(this);
                input.IsActive = true;
            }
        }

        // 次へボタンの切り替え
        public void NextButtonActive(bool active = true)
        {
            // parentobj is set only by Init, so this call needs Init to have run.
            parentobj.NextButtonActive(active);
        }



    }


}
