/*
 * Drives a paged questionnaire. On Start it caches each page, gives the next question to every
 * page that is not a first, last or transmission page, and shows only page 0. The next button
 * moves forward one page at a time and does nothing on the last page. On answer pages the button
 * stays hidden until the page reports an answer through NextButtonActive.
 */
using System.Collections.Generic;

namespace UIQuestionnaire
{
    // アンケート本体クラス
    // 設問ページに順に設問を渡し、次へボタンでページを進める(回答の送信先は無い)
    public class QuestionnaireBase : UnityEngine.MonoBehaviour
    {
        // 設問(タグ: チェックボックス、ラジオボタン、それ以外は自由記述)
        [System.Serializable]
        public class Question
        {
            public string tag;
            public string question;
            public string[] answers;
        }

        // ページ(最初のページ、設問ページ…、最後のページの順)
        public List<QuestionnairePage> pages = new List<QuestionnairePage>();
        // 設問ページに順に渡す設問
        public List<Question> questions = new List<Question>();
        // 次へボタン
        public UnityEngine.GameObject next_button;
        // 表示中のページ
        public int PageNum { get; private set; }

        private void Start()
        {
            int question_num = 0;
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].Cache();
                QuestionnairePage.AnswerType type = pages[i].Type;
                bool isquestion = type != QuestionnairePage.AnswerType.FirstPage && type != QuestionnairePage.AnswerType.LastPage && type != QuestionnairePage.AnswerType.Transmission;
                // When the questions run out, the remaining question pages get none; extra
                // questions beyond the pages are unused.
                if (isquestion && question_num < questions.Count)
                {
                    Question q = questions[question_num++];
                    pages[i].Init(this, q.tag, q.question, q.answers);
                }
                pages[i].IsActive = i == 0;
            }
            PageNum = 0;
        }

        // 次へボタンの切り替え
        public void NextButtonActive(bool active)
        {
            next_button.SetActive(active);
        }

        // 次へボタン: 次のページを出し、設問ページでは回答するまで次へボタンを隠す
        public void OnNextButton()
        {
            if (PageNum >= pages.Count - 1) return;
            pages[PageNum].IsActive = false;
            PageNum++;
            pages[PageNum].IsActive = true;
            QuestionnairePage.AnswerType type = pages[PageNum].Type;
            // For example, moving onto a RadioButton page hides the next button, while moving onto
            // the last page shows it.
            NextButtonActive(type != QuestionnairePage.AnswerType.CheckBox && type != QuestionnairePage.AnswerType.RadioButton && type != QuestionnairePage.AnswerType.InputSpace);
        }
    }
}
