// 1.Main scene: the training panel and its seven-tab report, as the scene holds them.
using System.Collections.Generic;
using BraviRel;
using BraviRel_Main;
using ChartAndGraph;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRelHost
{
    public static partial class MainScene
    {
        /// <summary>
        /// Fills MainScene's TrainingPanel (BraviRelTrainingManager) and FeedbackPanel (FeedbackPageManager, seven tabs and pages).
        /// </summary>
        public static void BuildTraining(GameObject root)
        {
            // TrainingPanel and FeedbackPanel are looked up by name, so they have to be under root
            // already.
            GameObject training = Named(root, "TrainingPanel");
            // Only the loading text is visible at first; the start group and the report button
            // begin hidden and reach the manager as fields.
            GameObject import = SceneKit.Text("ImportText", training, "트레이닝 정보를 불러오는 중입니다.").gameObject;
            GameObject start = SceneKit.Obj("StartText", training, false);
            SceneKit.Add<RecurrenceInformationText>(SceneKit.Text("RecurrenceInformationText", start).gameObject);
            // The lambda reads BraviRelButtonManager_Main.Instance at click time, so that instance
            // need not exist while building.
            Button report = SceneKit.Button("FeedbackCheckButton", training, () => BraviRelButtonManager_Main.Instance.SetFeedback());
            report.gameObject.SetActive(false);
            BraviRelTrainingManager manager = SceneKit.Add<BraviRelTrainingManager>(training, "m_importText", import, "m_startText", start, "m_feedbackCheckButton", report);
            // The start button sits inside the inactive start group and shows only with it.
            SceneKit.Button("TrainingStartButton", start, manager.StartTrainingGame);
            MenuButton("TrainingBack", training, BraviRelButtonManager_Main.ButtonType_Main.MainBack);

            GameObject feedback = Named(root, "FeedbackPanel");
            GameObject tabs = SceneKit.Obj("FeedbackTabs", feedback);
            GameObject[] pages = new GameObject[7];
            for (int i = 0; i < pages.Length; i++)
            {
                // Index i is cast to the tab enum, so tab i and page i share one type and one name
                // suffix; an index with no named enum value would print as its number, as in
                // FeedbackPage_6.
                UpdateFeedbackTypeButton.UpdateButtonType type = (UpdateFeedbackTypeButton.UpdateButtonType)i;
                pages[i] = SceneKit.Obj("FeedbackPage_" + type, feedback);
                GameObject tab = SceneKit.Button("FeedbackTab_" + type, tabs).gameObject;
                SceneKit.Add<UpdateFeedbackTypeButton>(tab, "rootRectTransform", tabs.GetComponent<RectTransform>(), "m_fButtonType", type, "m_image", Picture("Image", tab));
            }

            GameObject all = SceneKit.Obj("Page01", pages[0]);
            List<Text> allTexts = new List<Text>();
            List<Image> allImages = new List<Image>();
            // One text and one bar per FeedbackList value, appended in enum order so allTexts[k]
            // and allImages[k] belong to the same item.
            foreach (FeedbackAllPage01.FeedbackList item in System.Enum.GetValues(typeof(FeedbackAllPage01.FeedbackList)))
            {
                allTexts.Add(SceneKit.Text(item + "Text", all));
                allImages.Add(Picture(item + "Bar", all));
            }
            SceneKit.Add<FeedbackAllPage01>(all, "m_allTextObj", SceneKit.Text("AllText", all), "m_textObj", allTexts, "m_imageObj", allImages);
            // The overall page holds two subpages, the list page and a radar chart page.
            GameObject radar = SceneKit.Obj("Page02", pages[0]);
            SceneKit.Add<FeedbackAllPage02>(radar, "m_graphChart", SceneKit.Add<RadarChart>(SceneKit.Obj("RadarChart", radar)));

            // Pages 1 to 6 are focus, meditation, zen, national flag, shooting and word; the last
            // three add a count page and put their history on Page03.
            RatingPage<FeedbackFocusPage01>(pages[1]);
            HistoryPage<FeedbackFocusPage02>(pages[1], "Page02");
            RatingPage<FeedbackMeditationPage01>(pages[2]);
            HistoryPage<FeedbackMeditationPage02>(pages[2], "Page02");
            RatingPage<FeedbackZenPage01>(pages[3]);
            HistoryPage<FeedbackZenPage02>(pages[3], "Page02");
            RatingPage<FeedbackNationalFlagPage01>(pages[4]);
            CountPage<FeedbackNationalFlagPage02>(pages[4], "m_successText", "m_missText", "m_playText");
            HistoryPage<FeedbackNationalFlagPage03>(pages[4], "Page03");
            RatingPage<FeedbackShootingPage01>(pages[5]);
            CountPage<FeedbackShootingPage02>(pages[5], "m_goText", "m_nogoText", "m_missText");
            HistoryPage<FeedbackShootingPage03>(pages[5], "Page03");
            RatingPage<FeedbackWordPage01>(pages[6]);
            CountPage<FeedbackWordPage02>(pages[6], "m_successText", "m_missText", "m_playText");
            HistoryPage<FeedbackWordPage03>(pages[6], "Page03");

            // The pages go in index order, matching the tab types built above.
            SceneKit.Add<FeedbackPageManager>(feedback, "m_feedbackPage", pages);
            MenuButton("FeedbackBack", feedback, BraviRelButtonManager_Main.ButtonType_Main.MainBack);
        }

        /// <summary>
        /// Searches root itself and every descendant, inactive ones included, and returns the first
        /// match in depth-first order; with a repeated name the earliest wins, and with none it
        /// returns null.
        /// </summary>
        static GameObject Named(GameObject root, string name)
        {
            foreach (Transform child in root.GetComponentsInChildren<Transform>(true))
            {
                if (child.name == name) return child.gameObject;
            }
            return null;
        }

        // Grade, two-point chart, ability and scope of one set.
        static void RatingPage<T>(GameObject page) where T : Component
        {
            GameObject go = SceneKit.Obj("Page01", page);
            SceneKit.Add<T>(go, "m_ratingText", SceneKit.Text("RatingText", go), "m_craphChart", SceneKit.Add<GraphChart>(SceneKit.Obj("GraphChart", go)),
                "m_abilityText", SceneKit.Text("AbilityText", go), "m_scopeText", SceneKit.Text("ScopeText", go));
        }

        // Three counts and the mental efficiency with its three images (high, middle, low).
        static void CountPage<T>(GameObject page, string first, string second, string third) where T : Component
        {
            GameObject go = SceneKit.Obj("Page02", page);
            // The three mental images go in as an array, high first.
            Image[] images = { Picture("MentalHigh", go), Picture("MentalMiddle", go), Picture("MentalLow", go) };
            // Each field name also names its text: Substring(2) drops the m_ prefix, so "m_goText"
            // yields a text named "goText".
            SceneKit.Add<T>(go, first, SceneKit.Text(first.Substring(2), go), second, SceneKit.Text(second.Substring(2), go),
                third, SceneKit.Text(third.Substring(2), go), "m_mentalText", SceneKit.Text("MentalText", go), "m_mentalImage", images);
        }

        // Change between the last two sets, its arrow, and the chart of up to ten sets.
        static void HistoryPage<T>(GameObject page, string name) where T : Component
        {
            // name is Page02 or Page03, depending on whether the tab has a count page before it.
            GameObject go = SceneKit.Obj(name, page);
            SceneKit.Add<T>(go, "m_partText", SceneKit.Text("PartText", go), "m_craphChart", SceneKit.Add<GraphChart>(SceneKit.Obj("GraphChart", go)),
                "m_partImageUP", Picture("PartUp", go), "m_partImageDOWN", Picture("PartDown", go),
                "m_turnText01", SceneKit.Text("TurnText01", go), "m_turnText02", SceneKit.Text("TurnText02", go));
        }
    }
}
