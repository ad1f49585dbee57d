/*
 * Base for answer fields, where showing or hiding a field sets its GameObject's own active flag.
 */
namespace UIQuestionnaire
{
    // 回答欄の基本クラス
    public class AnswerTypeBase : UnityEngine.MonoBehaviour
    {
        // 回答欄の表示・非表示
        public bool IsActive
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }
    }
}
