// 1.Main scene: the six mini games and their shared helpers, as the scene holds them.
using System.Collections.Generic;
using BraviRel_Game;
using BraviRel_Main;
using UnityEngine;
using UnityEngine.UI;

namespace BraviRelHost
{
    public static partial class MainScene
    {
        /// <summary>
        /// Builds the game part of 1.Main under root and stores the six game managers in
        /// gameManager's fields. GameUI and SingleGameFeedback are looked up by name under root, so
        /// those objects have to be in the tree already; Named returns null otherwise.
        /// </summary>
        public static void BuildGames(GameManager gameManager, GameObject root)
        {
            GameObject camera = SceneKit.Obj("Main Camera", root);
            SceneKit.Add<Camera>(camera);
            // The camera's podium is an empty object at local (0, 3, 4) under root, handed over as
            // its transform.
            SceneKit.Add<CameraWalking>(camera, "m_podium", GamesAt("CameraPodium", root, 0f, 3f, 4f).transform);
            GameObject cameraTarget = SceneKit.Obj("CameraTarget", root);
            GameObject targetPoint = GamesAt("CameraTargetPoint", cameraTarget, 0f, 8f, -10f);
            // Switched off before Target is added, so Target's Awake waits until something
            // activates the point; CameraTarget gets the object itself, not its transform.
            targetPoint.SetActive(false);
            SceneKit.Add<Target>(targetPoint);
            SceneKit.Add<CameraTarget>(cameraTarget, "m_targetObject", targetPoint);

            // Picture returns an Image here, and GameTimeUI goes on that image's object inside
            // GameUI.
            SceneKit.Add<GameTimeUI>(Picture("GameTime", Named(root, "GameUI"), true).gameObject);

            // the feedback popup's content, shown by its open animation
            GameObject popup = Named(root, "SingleGameFeedback");
            GameObject content = Named(popup, "Content");
            SingleGameFeedbackManager feedback = SceneKit.Add<SingleGameFeedbackManager>(SceneKit.Obj("SingleGameFeedbackManager", root));
            // The graph component gets the feedback manager, a new GraphChart, the Best and
            // Average texts and the five stars, the stars passed as an array.
            SceneKit.Add<SingleGameFeedback_Graph>(content, "m_singleGameFeedbackManager", feedback,
                "m_graph", SceneKit.Add<ChartAndGraph.GraphChart>(SceneKit.Obj("Graph", content)),
                "m_scoreMAX", SceneKit.Text("Best", content), "m_scoreAGE", SceneKit.Text("Average", content),
                "m_start", GamesStars(content).ToArray());

            // Each builder returns the manager it added; the six are built in this order, which is
            // also their child order under root.
            Engine.SetField(gameManager, "m_runningGame", BuildRunningGame(root));
            Engine.SetField(gameManager, "m_swimmingGame", BuildSwimmingGame(root));
            Engine.SetField(gameManager, "m_rowingGame", BuildRowingGame(root));
            Engine.SetField(gameManager, "m_shootingGame", BuildShootingGame(root));
            Engine.SetField(gameManager, "m_nationalFlagGame", BuildNationalFlagGame(root));
            Engine.SetField(gameManager, "m_wordGame", BuildWordGame(root));
        }

        private static RunningGameManager BuildRunningGame(GameObject root)
        {
            GameObject game = GamesRace("RunningGame", root);
            List<RunningGamePlayer> players = new List<RunningGamePlayer>();
            for (int i = 0; i < 3; i++)
            {
                GameObject player = GamesPlayer(game, i);
                SceneKit.Add<Animator>(SceneKit.Obj("Model", player));
                // Math.Min(i, 1) gives the player-type value 0 for lane 0 and value 1 for lanes 1
                // and 2, since Math.Min(2, 1) = 1. Every player's m_podium is Podium3, its
                // m_runningPosition is Lane i, and its Animator sits on a Model child.
                players.Add(SceneKit.Add<RunningGamePlayer>(player, "playerType", (RunningGameManager.RunningGamePlayerType)System.Math.Min(i, 1),
                    "m_podium", Named(game, "Podium3").transform, "m_runningPosition", Named(game, "Lane" + i).transform));
            }
            // The manager takes the Stadium and Line objects found by name inside this race, the
            // three podium transforms and the players in lane order.
            return SceneKit.Add<RunningGameManager>(game, "m_stadium", Named(game, "Stadium"), "m_line", Named(game, "Line"),
                "m_podium_1", Named(game, "Podium1").transform, "m_podium_2", Named(game, "Podium2").transform, "m_podium_3", Named(game, "Podium3").transform,
                "m_runningGamePlayer", players);
        }

        private static SwimmingGameManager BuildSwimmingGame(GameObject root)
        {
            GameObject game = GamesRace("SwimmingGame", root);
            List<SwimmingGamePlayer> players = new List<SwimmingGamePlayer>();
            for (int i = 0; i < 3; i++)
            {
                GameObject player = GamesPlayer(game, i);
                // Swimming players carry two Animators, one on the player and one on the Model
                // child; only the Model's one goes to m_animator, along with the Model's transform
                // as m_aniTransform.
                SceneKit.Add<Animator>(player);
                GameObject model = SceneKit.Obj("Model", player);
                players.Add(SceneKit.Add<SwimmingGamePlayer>(player, "playerType", (SwimmingGameManager.SwimmingGamePlayerType)System.Math.Min(i, 1),
                    "m_animator", SceneKit.Add<Animator>(model), "m_aniTransform", model.transform,
                    "m_podium", Named(game, "Podium3").transform, "m_runningPosition", Named(game, "Lane" + i).transform));
            }
            return SceneKit.Add<SwimmingGameManager>(game, "m_stadium", Named(game, "Stadium"), "m_line", Named(game, "Line"),
                "m_podium_1", Named(game, "Podium1").transform, "m_podium_2", Named(game, "Podium2").transform, "m_podium_3", Named(game, "Podium3").transform,
                "m_swimmingGamePlayer", players);
        }

        private static RowingGameManager BuildRowingGame(GameObject root)
        {
            GameObject game = GamesRace("RowingGame", root);
            List<RowingGamePlayer> players = new List<RowingGamePlayer>();
            for (int i = 0; i < 3; i++)
            {
                GameObject player = GamesPlayer(game, i);
                // Rowing players get the Model's Animator and an empty Kayak child; the
                // player-type, podium and lane rules are the same as in the running game.
                players.Add(SceneKit.Add<RowingGamePlayer>(player, "playerType", (RowingGameManager.RowingGamePlayerType)System.Math.Min(i, 1),
                    "m_animator", SceneKit.Add<Animator>(SceneKit.Obj("Model", player)), "m_kayak", SceneKit.Obj("Kayak", player),
                    "m_podium", Named(game, "Podium3").transform, "m_runningPosition", Named(game, "Lane" + i).transform));
            }
            // Water is created here as an extra child of the race, unlike Stadium and Line, which
            // GamesRace made.
            return SceneKit.Add<RowingGameManager>(game, "m_stadium", Named(game, "Stadium"), "m_water", SceneKit.Obj("Water", game),
                "m_line", Named(game, "Line"),
                "m_podium_1", Named(game, "Podium1").transform, "m_podium_2", Named(game, "Podium2").transform, "m_podium_3", Named(game, "Podium3").transform,
                "m_rowingGamePlayer", players);
        }

        private static ShootingGameManager BuildShootingGame(GameObject root)
        {
            // The game object starts inactive, so every field written below with Engine.SetField
            // lands before the manager's Awake.
            GameObject game = SceneKit.Obj("ShootingGame", root, false);
            ShootingGameManager manager = SceneKit.Add<ShootingGameManager>(game);
            List<Sprite> discSprites = new List<Sprite>();
            for (int i = 0; i < 6; i++)
            {
                // Six sprites, Disc0 to Disc5, shared by the start UI's sprite list and the disc
                // pool.
                discSprites.Add(SceneKit.Sprite("Disc" + i));
            }
            GameObject startUI = SceneKit.Obj("ShootingStartUI", game, false);
            SceneKit.Add<ShootingGame_StartUI>(startUI, "m_discusImage", new Image[] { SceneKit.Image("Disc", startUI) },
                "m_discusSprite", discSprites, "m_animator", SceneKit.Add<Animator>(startUI));

            // left points 0-2 throw to right points 3-5 and back
            GameObject points = SceneKit.Obj("Points", game);
            List<GameObject> targets = new List<GameObject>();
            for (int i = 0; i < 6; i++)
            {
                // Points 0 to 2 sit at x = -500 and points 3 to 5 at x = 500; i % 3 - 1 spreads
                // each side over y = -200, 0 and 200, so Point4 lands at (500, 0, 0).
                targets.Add(GamesAt("Point" + i, points, i < 3 ? -500f : 500f, (i % 3 - 1) * 200f, 0f));
            }
            GameObject discs = SceneKit.Obj("Discs", game);
            List<ShootingGame_Target> discList = new List<ShootingGame_Target>();
            // Twelve inactive discs cycle through the six sprites: disc 7 is named Disc1 and shows
            // sprite Disc1, the same as disc 1.
            for (int i = 0; i < 12; i++)
            {
                GameObject disc = SceneKit.Obj("Disc" + (i % 6), discs, false);
                SceneKit.Image("Image", disc).sprite = discSprites[i % 6];
                discList.Add(SceneKit.Add<ShootingGame_Target>(disc));
            }
            List<GameObject> explosions = new List<GameObject>();
            // A pool of three inactive explosions that share one name; only the list order tells
            // them apart.
            for (int i = 0; i < 3; i++)
            {
                GameObject explosion = SceneKit.Obj("Explosion", game, false);
                SceneKit.Add<ShootingGame_Explosion>(explosion);
                explosions.Add(explosion);
            }

            GameObject end = SceneKit.Obj("ShootingEnd", game, false);
            Engine.SetField(manager, "m_startUI", startUI);
            Engine.SetField(manager, "m_endUI", end);
            Engine.SetField(manager, "m_targetObj", targets);
            Engine.SetField(manager, "m_explosionObj", explosions);
            Engine.SetField(manager, "m_discusObj", discList);
            Engine.SetField(manager, "m_scoreText", SceneKit.Text("Score", game, "0"));
            // The rating texts are made in this order, so m_ratingText index 0 is TotalScore and
            // index 3 is Bad.
            GamesEndUI(manager, end, new[] { "TotalScore", "Good", "Miss", "Bad" });
            SceneKit.Button("ShootingEndOK", end, manager.ButtonClick);
            return manager;
        }

        private static NationalFlagGameManager BuildNationalFlagGame(GameObject root)
        {
            GameObject game = SceneKit.Obj("NationalFlagGame", root, false);
            NationalFlagGameManager manager = SceneKit.Add<NationalFlagGameManager>(game);
            List<GameObject> boards = new List<GameObject>();
            // Three boards of 10, 14 and 20 cards, named Board0 to Board2 from the list's count
            // before each is added.
            foreach (int cards in new[] { 10, 14, 20 })
            {
                GameObject board = SceneKit.Obj("Board" + boards.Count, game, false);
                for (int i = 0; i < cards; i++)
                {
                    GameObject card = SceneKit.Obj("Card" + i, board);
                    Image flag = SceneKit.Image("Flag", card);
                    Animator turn = SceneKit.Add<Animator>(card);
                    // m_num restarts at 0 on each board, so every board has its own Card0 with
                    // m_num 0.
                    SceneKit.Add<NationalFlagGameButton>(card, "m_num", i, "m_image", flag, "m_animator", turn);
                    // The card's GamesClip reads the same Animator's "action" bool and enables the
                    // flag image only while that bool is true.
                    SceneKit.Add<GamesClip>(card, "m_animator", turn, "m_boolName", "action", "m_face", flag);
                }
                boards.Add(board);
            }
            List<Sprite> flags = new List<Sprite>();
            for (int i = 0; i < 10; i++)
            {
                // Ten flag sprites, Flag0 to Flag9, serve all three boards.
                flags.Add(SceneKit.Sprite("Flag" + i));
            }
            GameObject startUI = SceneKit.Obj("NationalFlagStartUI", game, false);
            GameObject end = SceneKit.Obj("NationalFlagEnd", game, false);
            Engine.SetField(manager, "m_gameObject", boards);
            Engine.SetField(manager, "m_image", flags);
            // The start UI stays inactive, and only its Animator goes to the manager.
            Engine.SetField(manager, "m_startUiAnimator", SceneKit.Add<Animator>(startUI));
            Engine.SetField(manager, "m_endUI", end);
            GamesEndUI(manager, end, new[] { "Round", "Success", "Fail", "TotalScore" });
            SceneKit.Button("NationalFlagEndOK", end, manager.ButtonClick);
            return manager;
        }

        private static WordGameManager BuildWordGame(GameObject root)
        {
            GameObject game = SceneKit.Obj("WordGame", root, false);
            WordGameManager manager = SceneKit.Add<WordGameManager>(game);
            GameObject canvas = SceneKit.Obj("WordGameCanvas", game, false);
            // Like both steps, the canvas starts inactive; the manager gets the canvas object and
            // its DrawingCanvas as two separate fields.
            DrawingCanvas drawingCanvas = SceneKit.Add<DrawingCanvas>(canvas);

            GameObject step1 = SceneKit.Obj("Step1", game, false);
            Engine.SetField(manager, "m_problemText", SceneKit.Text("Problem", step1));
            Engine.SetField(manager, "m_exampleText1", SceneKit.Text("Example", step1));
            SceneKit.Button("WordNext", step1, manager.ClickStartProblem);
            Button clear = SceneKit.Button("WordClear", step1, manager.ClickClearCavas);
            // The clear button holds two persistent listeners, the manager's ClickClearCavas and
            // the canvas's ClearCanvas, so one click runs both.
            SceneKit.OnClick(clear, drawingCanvas.ClearCanvas);

            GameObject step2 = SceneKit.Obj("Step2", game, false);
            Engine.SetField(manager, "m_problemText_STEP2", SceneKit.Text("Problem", step2));
            Engine.SetField(manager, "m_exampleText2", SceneKit.Text("Example", step2));
            Button[] answers = new Button[4];
            for (int i = 0; i < answers.Length; i++)
            {
                answers[i] = SceneKit.Button("Answer" + i, step2);
                GameObject letters = SceneKit.Obj("Letters", answers[i].gameObject);
                List<Text> texts = new List<Text>();
                RectTransform[] rects = new RectTransform[4];
                for (int j = 0; j < 4; j++)
                {
                    texts.Add(SceneKit.Text("Letter" + j, letters));
                    // Adding a Text gives its object a RectTransform, which is why this lookup
                    // finds one; rects[j] pairs with texts[j].
                    rects[j] = texts[j].GetComponent<RectTransform>();
                }
                // The Correct and Wrong markers start inactive; the letter texts go in as a list
                // and their rects as an array in the same order.
                SceneKit.Add<ProblemButton>(answers[i].gameObject, "m_correctAnswersObj", SceneKit.Obj("Correct", answers[i].gameObject, false),
                    "m_wrongAnswerObj", SceneKit.Obj("Wrong", answers[i].gameObject, false), "m_textList", texts, "m_rectTransformList", rects);
            }

            GameObject startUI = SceneKit.Obj("WordStartUI", game, false);
            GameObject end = SceneKit.Obj("WordEnd", game, false);
            Engine.SetField(manager, "m_step1", step1);
            Engine.SetField(manager, "m_step2", step2);
            // An empty WordGameCamera object is made inactive and handed over as a GameObject.
            Engine.SetField(manager, "m_wordGameCamera", SceneKit.Obj("WordGameCamera", game, false));
            Engine.SetField(manager, "m_wordGameCanvas", canvas);
            Engine.SetField(manager, "m_problemButton", answers);
            Engine.SetField(manager, "m_startUiAnimator", SceneKit.Add<Animator>(startUI));
            Engine.SetField(manager, "m_drawingCanvas", drawingCanvas);
            Engine.SetField(manager, "m_endUI", end);
            // Three rating texts here: index 0 is Good, index 1 is Miss and index 2 is TotalScore.
            GamesEndUI(manager, end, new[] { "Good", "Miss", "TotalScore" });
            SceneKit.Button("WordEndOK", end, manager.ButtonClick);
            return manager;
        }

        /// <summary>
        /// A race, inactive: stadium, line, three lanes and three podiums.
        /// </summary>
        private static GameObject GamesRace(string name, GameObject root)
        {
            GameObject game = SceneKit.Obj(name, root, false);
            SceneKit.Obj("Stadium", game);
            SceneKit.Obj("Line", game);
            for (int i = 0; i < 3; i++)
            {
                // Lanes lie along z at -2, 0 and 2. The podiums sit at z = 10: Podium1 at (-1.5,
                // 1, 10), Podium2 at (0, 0.7, 10) and Podium3 at (1.5, 0.4, 10), each one lower
                // than the last.
                GamesAt("Lane" + i, game, 0f, 0f, (i - 1) * 2f);
                GamesAt("Podium" + (i + 1), game, (i - 1) * 1.5f, 1f - 0.3f * i, 10f);
            }
            return game;
        }

        /// <summary>
        /// The user (lane 0, with the nameplate) or a computer player, on its lane.
        /// </summary>
        private static GameObject GamesPlayer(GameObject game, int lane)
        {
            // The player takes its lane's z, (lane - 1) * 2, so lane 2 is Computer2 at z = 2,
            // matching Lane2 from GamesRace.
            GameObject player = GamesAt(lane == 0 ? "Player" : "Computer" + lane, game, 0f, 0f, (lane - 1) * 2f);
            if (lane == 0)
            {
                GameObject plate = SceneKit.Obj("Nameplate", player);
                Text name = SceneKit.Text("Name", plate);
                SceneKit.Add<Nameplate>(name.gameObject, "m_nameObj", name.transform, "m_canvasObj", plate.GetComponent<RectTransform>());
            }
            return player;
        }

        /// <summary>
        /// Writes the same four fields on whichever manager it gets: one text per rating in the
        /// given order, five stars, three face sprites and a face image.
        /// </summary>
        private static void GamesEndUI(MonoBehaviour manager, GameObject end, string[] ratings)
        {
            List<Text> texts = new List<Text>();
            foreach (string rating in ratings)
            {
                texts.Add(SceneKit.Text(rating, end));
            }
            Engine.SetField(manager, "m_starRating", GamesStars(end));
            Engine.SetField(manager, "m_ratingText", texts);
            // The face sprites are ordered bad, so-so, good, at indexes 0, 1 and 2.
            Engine.SetField(manager, "m_faceSprite", new List<Sprite> { SceneKit.Sprite("FaceBad"), SceneKit.Sprite("FaceSoSo"), SceneKit.Sprite("FaceGood") });
            Engine.SetField(manager, "m_faceIcon", SceneKit.Image("Face", end));
        }

        /// <summary>
        /// Five Images named Star0 to Star4, each made by Picture with true and returned in order.
        /// </summary>
        private static List<Image> GamesStars(GameObject parent)
        {
            List<Image> stars = new List<Image>();
            for (int i = 0; i < 5; i++)
            {
                stars.Add(Picture("Star" + i, parent, true));
            }
            return stars;
        }

        private static GameObject GamesAt(string name, GameObject parent, float x, float y, float z)
        {
            GameObject go = SceneKit.Obj(name, parent);
            // The position is local to parent, because Obj parents without keeping the world
            // position; GamesAt("Lane0", game, 0, 0, -2) puts the lane at z = -2 relative to the
            // race object.
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }
    }

    /// <summary>
    /// Stands in for the animation clips the scene's Animators play: a popup's open/close clip shows its content while
    /// "AniOn" is on; a flag card's turn clip shows its face (the flag image) while "action" is on.
    /// </summary>
    public class GamesClip : MonoBehaviour
    {
        [SerializeField] private Animator m_animator;
        /// <summary>
        /// Defaults to the popup's bool; the flag cards override it with "action".
        /// </summary>
        [SerializeField] private string m_boolName = "AniOn";
        [SerializeField] private GameObject m_content;
        [SerializeField] private Behaviour m_face;

        private void Update()
        {
            // Read every frame; the content is switched only when its state differs from the bool,
            // while the face's enabled flag is written every frame.
            bool on = m_animator.GetBool(m_boolName);
            if (m_content != null && m_content.activeSelf != on)
            {
                m_content.SetActive(on);
            }
            if (m_face != null)
            {
                m_face.enabled = on;
            }
        }
    }
}
