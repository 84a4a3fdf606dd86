// 1.Main scene: the managers, the menu panels, the carousel, the toggles and the popups, as the scene holds them.
using BraviRel;
using BraviRel_Game;
using BraviRel_Main;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRelHost
{
    public static partial class MainScene
    {
        /// <summary>
        /// Object names (for BuildGames, BuildTraining and the host's click): panels MainPanel, BrainOlympicsPanel, GameSelectionPanel,
        /// MentalSelectionPanel, TrainingPanel and FeedbackPanel (BuildTraining fills them); "GameUI" (shown while a game runs, holds
        /// the GamePlayBack button); popups GameStart, GameOff, SingleGameFeedback (BuildGames adds the feedback content), Set,
        /// InternetError; a popup's buttons sit in its "Content" child, shown while it is open. BuildGames sets the GameManager's six game fields; MainUiManager gets the same three mini games here.
        /// </summary>
        public static void Build()
        {
            // Every object made in this method hangs under this root, either directly (the
            // managers, Canvas, Pivot) or through the canvas.
            GameObject root = SceneKit.Root("1.Main");

            // Kept from the title (DontDestroyOnLoad) after a sign-in; DataManagementManager, BraviRelUIManager, SoundManager
            // and ZenroRixManager make themselves through Instance when the scene is started directly.
            if (Object.FindObjectOfType<BraviRelThinkgearManager>() == null)
            {
                // FindObjectOfType sees only active objects, so a manager carried over from the
                // title is found and no second one is made; a new one is added only when none
                // exists.
                SceneKit.Add<BraviRelThinkgearManager>(SceneKit.Obj("BraviRelThinkgearManager", root));
            }
            // Kept in a local because BuildGames and the three SetField calls after it all need
            // this same GameManager.
            GameManager gameManager = SceneKit.Add<GameManager>(SceneKit.Obj("GameManager", root));
            SceneKit.Add<BraviRelButtonManager_Main>(SceneKit.Obj("BraviRelButtonManager_Main", root));

            GameObject canvas = SceneKit.Obj("Canvas", root);
            GameObject pivot = SceneKit.Obj("Pivot", root);
            GameObject mainCover = SceneKit.Obj("MainCover", canvas);
            GameObject gameUI = SceneKit.Obj("GameUI", canvas, false);
            // mainUi is kept for the SetField calls near the end. Both start covers are made
            // inactive. Pivot sits beside the canvas under the root, not inside it.
            MainUiManager mainUi = SceneKit.Add<MainUiManager>(canvas, "m_pivot", pivot, "m_mainCover", mainCover, "m_gameUI", gameUI,
                "m_startCover_Main", SceneKit.Obj("StartCover_Main", canvas, false), "m_startCover_Main2", SceneKit.Obj("StartCover_Main2", canvas, false));

            // All menu panels share MainMenu as parent. MainPanel is the only one made active, so
            // the menu opens on it.
            GameObject menu = SceneKit.Obj("MainMenu", mainCover);
            GameObject main = SceneKit.Obj("MainPanel", menu);
            // MenuButton tags each button with a ButtonType_Main value; in this method each
            // button's name matches its enum value.
            MenuButton("BrainOlympics", main, BraviRelButtonManager_Main.ButtonType_Main.BrainOlympics);
            MenuButton("BrainMonitor", main, BraviRelButtonManager_Main.ButtonType_Main.BrainMonitor);
            MenuButton("Training", main, BraviRelButtonManager_Main.ButtonType_Main.Training);

            GameObject olympics = SceneKit.Obj("BrainOlympicsPanel", menu, false);
            MenuButton("SinglePlay", olympics, BraviRelButtonManager_Main.ButtonType_Main.SinglePlay);
            MenuButton("Multiplayer", olympics, BraviRelButtonManager_Main.ButtonType_Main.Multiplayer);
            MenuButton("MainBack", olympics, BraviRelButtonManager_Main.ButtonType_Main.MainBack);

            GameObject selection = SceneKit.Obj("GameSelectionPanel", menu, false);
            GameObject scroll = SceneKit.Obj("GameScroll", selection);
            // Six game images in this order. Their count must match the m_scrollLength of 6 given
            // to ScrollViewButton below, so adding or removing a game means changing both.
            foreach (string game in new[] { "RunningGame", "SwimmingGame", "RowingGame", "ShootingGame", "NationalFlagGame", "WordGame" })
            {
                SceneKit.Image(game, scroll);
            }
            MagneticScrollView.MagneticScrollRect magnetic = SceneKit.Add<MagneticScrollView.MagneticScrollRect>(scroll);
            Button forward = SceneKit.Button("ScrollForward", selection);
            Button back = SceneKit.Button("ScrollBack", selection);
            ScrollViewButton scrollButton = SceneKit.Add<ScrollViewButton>(scroll, "m_scrollForward", forward, "m_scrollBack", back,
                "m_magneticScroll", magnetic, "m_scrollLength", 6);
            // Each arrow gets two handlers, the magnetic scroll step and
            // ScrollViewButton.ButtonClick, added with the scroll step first.
            SceneKit.OnClick(forward, magnetic.ScrollForward);
            SceneKit.OnClick(forward, scrollButton.ButtonClick);
            SceneKit.OnClick(back, magnetic.ScrollBack);
            SceneKit.OnClick(back, scrollButton.ButtonClick);
            // GameSelection is given the same two arrows and the same MagneticScrollRect as
            // ScrollViewButton, plus an IndexTable object made in this call.
            SceneKit.Add<GameSelection>(selection, "m_scrollForward", forward, "m_scrollBack", back, "m_magneticScroll", magnetic,
                "m_indexTable", SceneKit.Obj("IndexTable", selection));
            MenuButton("BackButton_GameSelection", selection, BraviRelButtonManager_Main.ButtonType_Main.BackButton_GameSelection);
            MenuButton("GameSelectionOK", selection, BraviRelButtonManager_Main.ButtonType_Main.GameSelectionOK);

            GameObject mental = SceneKit.Obj("MentalSelectionPanel", menu, false);
            // Focus starts on and its two siblings off, so the group opens with exactly one mental
            // code chosen.
            ToggleGroup(
                CodeToggle<MentalCodeToggle>("Focus", mental, true, "m_mentalCode", SingleGameData.MentalCode.focus),
                CodeToggle<MentalCodeToggle>("Meditation", mental, false, "m_mentalCode", SingleGameData.MentalCode.meditation),
                CodeToggle<MentalCodeToggle>("Zen", mental, false, "m_mentalCode", SingleGameData.MentalCode.zen));
            // Difficulty is a separate group on the same panel, so turning a difficulty on never
            // touches the mental toggles. Easy is the starting choice.
            ToggleGroup(
                CodeToggle<DifficultyCodeToggle>("Easy", mental, true, "m_difficultyCode", SingleGameData.DifficultyCode.easy),
                CodeToggle<DifficultyCodeToggle>("Normal", mental, false, "m_difficultyCode", SingleGameData.DifficultyCode.normal),
                CodeToggle<DifficultyCodeToggle>("Hard", mental, false, "m_difficultyCode", SingleGameData.DifficultyCode.hard));
            MenuButton("BackButton_MentalSelection", mental, BraviRelButtonManager_Main.ButtonType_Main.BackButton_MentalSelection);
            MenuButton("MentalSelectionOK", mental, BraviRelButtonManager_Main.ButtonType_Main.MentalSelectionOK);

            // MainMenu_UI receives all six panels. TrainingPanel and FeedbackPanel are created
            // here in the argument list, inactive and still empty.
            SceneKit.Add<MainMenu_UI>(menu, "m_main", main, "m_brainOlympicsMain", olympics, "m_gameSelection", selection,
                "m_mentalSelection", mental, "m_trainingMode", SceneKit.Obj("TrainingPanel", menu, false),
                "m_feedback", SceneKit.Obj("FeedbackPanel", menu, false));

            GameObject signals = SceneKit.Obj("Signals", gameUI);
            // Five countdown and end pictures, all hidden at start. GameUiManager is handed their
            // GameObjects, not the Image components.
            SceneKit.Add<GameUiManager>(gameUI, "m_num3", Picture("Num3", signals, false).gameObject, "m_num2", Picture("Num2", signals, false).gameObject,
                "m_num1", Picture("Num1", signals, false).gameObject, "m_go", Picture("Go", signals, false).gameObject, "m_end", Picture("End", signals, false).gameObject);
            // GamePlayBack carries two components on one object: the BraviRelButton_Main from
            // MenuButton and the ActivateBackButton added here.
            SceneKit.Add<ActivateBackButton>(MenuButton("GamePlayBack", gameUI, BraviRelButtonManager_Main.ButtonType_Main.GamePlayBack).gameObject);

            GameObject popups = SceneKit.Obj("Popups", canvas);
            // GameStart, GameOff and SingleGameFeedback are made active and Set and InternetError
            // inactive. Only GameOff and SingleGameFeedback get a Content child in this method.
            Animator gameOff = Popup("GameOff", popups, true);
            GameObject gameOffContent = PopupContent(gameOff);
            MenuButton("GamePlayBackYes", gameOffContent, BraviRelButtonManager_Main.ButtonType_Main.GamePlayBackYes);
            MenuButton("GamePlayBackNo", gameOffContent, BraviRelButtonManager_Main.ButtonType_Main.GamePlayBackNo);
            Animator feedback = Popup("SingleGameFeedback", popups, true);
            MenuButton("SingleGameFeedbackOK", PopupContent(feedback), BraviRelButtonManager_Main.ButtonType_Main.SingleGameFeedbackOK);
            // GameStart, Set and InternetError are made inline, so only MainPopupManager holds
            // them. The three thinkgear pictures sit beside the popups and start hidden.
            SceneKit.Add<MainPopupManager>(popups, "m_gameStart", Popup("GameStart", popups, true), "m_gameOff", gameOff,
                "m_singleGameFeedback", feedback, "m_set", Popup("Set", popups, false), "m_internetError", Popup("InternetError", popups, false),
                "m_thinkgearPower", Picture("ThinkgearPower", popups, false).gameObject, "m_thinkgearPoor", Picture("ThinkgearPoor", popups, false).gameObject,
                "m_thinkgearDesorption", Picture("ThinkgearDesorption", popups, false).gameObject);

            // BuildGames must run before the SetField calls below. Those calls copy gameManager's
            // game fields, which would still be unset if copied earlier.
            BuildGames(gameManager, root);
            BuildTraining(root);

            // MainUiManager hands these three to GameManager on enable, so it holds the same ones.
            Engine.SetField(mainUi, "m_shootingGame", gameManager.m_shootingGame);
            Engine.SetField(mainUi, "m_nationalFlagGame", gameManager.m_nationalFlagGame);
            Engine.SetField(mainUi, "m_wordGame", gameManager.m_wordGame);

            // Runs after every field above is filled, including the three copied just before.
            SceneKit.ActivateRoots();
        }

        /// <summary>
        /// Returning the Button lets a caller add more components, as GamePlayBack does.
        /// </summary>
        static Button MenuButton(string name, GameObject parent, BraviRelButtonManager_Main.ButtonType_Main buttonType)
        {
            Button button = SceneKit.Button(name, parent);
            SceneKit.Add<BraviRelButton_Main>(button.gameObject, "m_buttonType", buttonType);
            return button;
        }

        /// <summary>
        /// code is passed as object, so the enum value is boxed, and its type must match T's field
        /// named by field.
        /// </summary>
        static Toggle CodeToggle<T>(string name, GameObject parent, bool isOn, string field, object code) where T : Component
        {
            Toggle toggle = SceneKit.Toggle(name, parent, isOn);
            SceneKit.Add<T>(toggle.gameObject, field, code);
            return toggle;
        }

        // Stands in for the scene's ToggleGroup: turning one on turns the others off; tapping the one on leaves it on.
        static void ToggleGroup(params Toggle[] toggles)
        {
            // Every listener closes over the same toggles array, so each toggle checks the whole
            // group.
            foreach (Toggle toggle in toggles)
            {
                toggle.onValueChanged.AddListener(on =>
                {
                    // Off case: the toggle stays off only if another is on. With Focus on, turning
                    // Meditation on turns Focus off; Focus's listener finds Meditation on and
                    // returns.
                    if (!on)
                    {
                        // Tapping the only toggle that is on turns it off and leaves none on, so
                        // it is set back on. That fires this listener again with true, and the
                        // loop below finds the others already off.
                        if (!System.Array.Exists(toggles, t => t.isOn)) toggle.isOn = true;
                        return;
                    }
                    // On case: switch every other toggle off. Each fires its own listener with
                    // false, finds this toggle on, and returns.
                    foreach (Toggle other in toggles)
                    {
                        if (other != toggle) other.isOn = false;
                    }
                });
            }
        }

        // A picture the scene shows: an image with a sprite of its name.
        static Image Picture(string name, GameObject parent, bool active = true)
        {
            Image image = SceneKit.Image(name, parent);
            // The sprite is looked up under the object's own name, so Num3, Go, ThinkgearPower and
            // the rest each need a sprite of that name.
            image.sprite = SceneKit.Sprite(name);
            image.gameObject.SetActive(active);
            return image;
        }

        static Animator Popup(string name, GameObject parent, bool active)
        {
            // Returns the Animator, not the object, because MainPopupManager's fields and
            // PopupContent take Animators.
            return SceneKit.Add<Animator>(SceneKit.Obj(name, parent, active));
        }

        // The part of a popup its open animation shows ("Content"; GamesClip plays the animation).
        static GameObject PopupContent(Animator popup)
        {
            // Content is made inactive under the popup, while GamesClip goes on the popup object
            // itself, linked to its Animator and this Content. Calling this twice for one popup
            // would add a second GamesClip and a second Content.
            GameObject go = SceneKit.Obj("Content", popup.gameObject, false);
            SceneKit.Add<GamesClip>(popup.gameObject, "m_animator", popup, "m_content", go);
            return go;
        }
    }
}
