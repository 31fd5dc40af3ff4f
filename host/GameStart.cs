// Plays the part of the game's Unity scenes, which are engine assets and not written: the first scene (the
// persistent managers and the loader InitGame) and the scenes the code loads by name (UIScene, Clear, Data, levels).
// Tests call Boot and then step frames through EngineHost.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class GameStart
    {
        /// <summary> One frame of the fixed-step loop. </summary>
        public const float FrameStep = 1f / 30f;

        /// <summary> The scene loaded last (the first scene has no name in the code). </summary>
        public static string SceneName { get; private set; }

        /// <summary> The stand-in of the step-log server (stubs/StepLogServer): the forms the game sent. </summary>
        public static StepLogServer StepLog { get; private set; }

        /// <summary>
        /// Starts the step-log stand-in once and points the game's host name at it (WWW_HOST_MAP): the network the
        /// device reaches, when it has one, is this machine's.
        /// </summary>
        public static StepLogServer StartStepLog()
        {
            if (StepLog == null)
            {
                StepLog = new StepLogServer();
                StepLog.Start();
            }
            Environment.SetEnvironmentVariable("WWW_HOST_MAP", StepLog.HostMap);
            return StepLog;
        }

        /// <summary> The loader of the first scene (gone once the main menu is open). </summary>
        public static InitGame Loader { get; private set; }

        /// <summary>
        /// Resets the engine, then builds the first scene as Unity loads it: every object inactive while it is put
        /// together (placeholders, settings), then activated in the order the managers' Awake/Start need.
        /// The game runs from the next EngineHost.Step. The step-log stand-in is started if it isn't yet.
        /// </summary>
        public static void Boot(string prefsPath, string settingsPath = null)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            EngineHost.Reset();
            StartStepLog();
            EngineHost.PrefsPath = prefsPath;
            Settings.Load(settingsPath ?? Path.Combine(AppContext.BaseDirectory, "settings.json"));
            ApplyDevice();
            JsonElement classes;
            if (Settings.Root.TryGetProperty("prefabClasses", out classes))
            {
                foreach (JsonProperty p in classes.EnumerateObject())
                {
                    EngineHost.PrefabClassNames[p.Name] = p.Value.GetString();
                }
            }
            EngineHost.PrefabLoaded -= OnPrefabLoaded;
            EngineHost.PrefabLoaded += OnPrefabLoaded;
            SceneName = "(first scene)";
            RegisterScenes();
            BuildFirstScene();
        }

        /// <summary>
        /// The facts of the device and its servers that the Java stand-ins answer with: the network, the SIM card, the
        /// channel id and the server's switches (settings.json "device").
        /// </summary>
        static void ApplyDevice()
        {
            JsonElement device = Settings.Root.GetProperty("device");
            EngineHost.InternetReachable = device.GetProperty("internet").GetBoolean();
            com.dorteza.PaymentSdkV2.PaymentJoy.PcardType = device.GetProperty("simCard").GetString();
            com.joym.gamecenter.sdk.offline.api.SdkAPI.ChannelId = device.GetProperty("channelId").GetString();
            JsonElement packs = device.GetProperty("packsList");
            com.joym.gamecenter.sdk.offline.api.SdkAPI.PacksList = packs.ValueKind == JsonValueKind.Null ? null : packs.GetRawText();
        }

        static void OnPrefabLoaded(string name, GameObject prefab)
        {
            JsonElement s;
            if (Settings.TryGet("prefabs", name, out s))
            {
                Settings.ApplyObject(prefab, s);
            }
        }

        static void BuildFirstScene()
        {
            var order = new List<GameObject>();
            // Awake follows this activation order: InitSet first (LogmentMgr, ItemManager and PanelMainMenu read
            // InitSet.self in Awake). Every Awake runs before any Start, so StoryDialogMgr's flags and
            // AldeniaManager.self exist for Data.Start. Start follows the order the components are made (the same):
            // Data.Start loads the save before UiMgr, PaymentData (LogmentMgr's table) and InitGame start, and
            // Constant/RoleCostData/EnargyMgr, which set self in Start, start before the loader's first frame.
            order.Add(Root("InitSet", typeof(InitSet)));
            order.Add(Root("AldeniaManager", typeof(AldeniaManager)));
            order.Add(Root("JavaInterface", typeof(Payment)));
            order.Add(Root("SoundEffectMgr", typeof(SoundEffectMgr)));
            order.Add(Root("Data", typeof(Data)));

            GameObject ui = Root("UiMgr", typeof(UiMgr));
            UiMgr uiMgr = ui.GetComponent<UiMgr>();
            uiMgr.UICamera = Child(ui, "UICamera", typeof(Camera)).GetComponent<Camera>();
            GameObject canvas = Child(ui, "Canvas", typeof(Canvas));
            uiMgr.uiCanvas = canvas;
            GameObject loading = Child(canvas, "PanelLoading", false, typeof(PanelLoading));
            uiMgr.panelLoading = loading.GetComponent<PanelLoading>();
            GameObject tips = Child(canvas, "PanelShowTips", false, typeof(PanelShowTips));
            uiMgr.panelShowTips = tips.GetComponent<PanelShowTips>();
            order.Add(ui);

            order.Add(Root("ChapterMgr", typeof(ChapterMgr)));
            order.Add(Root("GamePlayers", typeof(GamePlayers)));
            order.Add(Root("EnargyMgr", typeof(EnargyMgr)));
            order.Add(Root("SpriterNumberMgr", typeof(SpriterNumberMgr)));
            order.Add(Root("WeatherMgr", typeof(WeatherMgr)));
            order.Add(BuildCarport());
            order.Add(Root("GameUI", typeof(GameUI)));

            // The managers that don't keep themselves across scene loads sit under one root that is kept.
            GameObject keep = Root("GameManagers");
            foreach (Type t in new[] { typeof(LogmentMgr), typeof(ItemManager), typeof(ReadXml), typeof(Logment),
                typeof(PaymentData), typeof(Constant), typeof(RoleCostData), typeof(ShowGiftBox), typeof(TeachMgr),
                typeof(StoryDialogMgr), typeof(UiDepth), typeof(LuckyData), typeof(ToolUpdate) })
            {
                Child(keep, t.Name, t);
            }
            GameObject mainCam = Child(keep, "Main Camera", typeof(Camera));
            mainCam.tag = "MainCamera";
            UnityEngine.Object.DontDestroyOnLoad(keep);
            order.Add(keep);

            GameObject loader = Root("InitGame", typeof(InitGame));
            Loader = loader.GetComponent<InitGame>();
            BuildLoader(loader, Loader);
            order.Add(loader);

            foreach (GameObject go in order)
            {
                Fill(go);
                ApplySceneSettings(go);
            }
            foreach (GameObject go in order)
            {
                go.SetActive(true);
            }
        }

        /// <summary>
        /// The 3D garage: its camera (the UICamera component) and the two role carousels point to it, and the camera
        /// mover back to the garage.
        /// </summary>
        static GameObject BuildCarport()
        {
            GameObject root = Root("PanelCarport", typeof(PanelCarport));
            PanelCarport carport = root.GetComponent<PanelCarport>();
            GameObject cam = Child(root, "CarportCamera", typeof(Camera), typeof(UICamera));
            carport.camerachange = Child(root, "camerachange", typeof(CameraChange)).GetComponent<CameraChange>();
            carport.camerachange.panelCarport = carport;
            carport.camerachange.cameraTF = cam.transform;
            carport.tankCarport = Child(root, "tankCarport", typeof(CarportRoles)).GetComponent<CarportRoles>();
            carport.tankCarport.cameraTF = cam.GetComponent<UICamera>();
            carport.planeCarport = Child(root, "planeCarport", typeof(CarportRoles)).GetComponent<CarportRoles>();
            carport.planeCarport.cameraTF = cam.GetComponent<UICamera>();
            return root;
        }

        /// <summary> The loader's intro, progress bar and skip button (its Button calls InitGame.BtnBack). </summary>
        static void BuildLoader(GameObject loader, InitGame ig)
        {
            GameObject a1 = Child(loader, "animation1", typeof(Animator));
            ig.animation1TF = a1.transform;
            ig.animation1 = a1.GetComponent<Animator>();
            GameObject a2 = Child(loader, "animation2", typeof(Animator));
            ig.animation2TF = a2.transform;
            ig.animation2 = a2.GetComponent<Animator>();
            GameObject progress = Child(loader, "progress");
            ig.progress = progress.transform;
            ig.progaressIma = Child(progress, "progaressIma", typeof(Image)).GetComponent<Image>();
            ig.ProgressText = Child(progress, "ProgressText", typeof(Text)).GetComponent<Text>();
            ig.particle_load = Child(progress, "particle_load").transform;
            ig.particle_end = Child(progress, "particle_end").transform;
            ig.progressparticle = Child(progress, "progressparticle").transform;
            GameObject back = Child(loader, "btnBack", typeof(Image), typeof(Button));
            ig.btnBack = back.transform;
            back.GetComponent<Button>().onClick.AddListener(ig.BtnBack);
        }

        static void RegisterScenes()
        {
            EngineHost.RegisterScene("UIScene", () =>
            {
                SceneName = "UIScene";
                BuildPool("UiPool");
                BuildPool("PathPool");
                // Closed until the code opens it (UiMgr's back key waits while it is open).
                GameObject teach = Child(UiMgr.self.uiCanvas, "PanelTeach", false, typeof(PanelTeach));
                Fill(teach);
                ApplySceneSettings(teach);
            });
            EngineHost.RegisterScene("Clear", () => SceneName = "Clear");
            EngineHost.RegisterScene("Data", () =>
            {
                SceneName = "Data";
                BuildPool("ObjectPool");
            });

            // The level scenes and the endless scene hold what no file gives (rooms, enemies, paths): left empty.
            var names = new HashSet<string>();
            JsonElement chapters;
            if (Settings.TryGet("scene", "ChapterMgr", out chapters) && chapters.TryGetProperty("chaptersCtrl", out chapters))
            {
                foreach (JsonElement c in chapters.EnumerateArray())
                {
                    names.Add(c.GetProperty("chapterName").GetString());
                }
            }
            JsonElement endless;
            if (Settings.Root.TryGetProperty("endlessScene", out endless))
            {
                names.Add(endless.GetString());
            }
            foreach (string n in names)
            {
                string scene = n;
                EngineHost.RegisterScene(scene, () => SceneName = scene);
            }
        }

        /// <summary> A scene's object pool, kept across loads as the loader expects (Pool.isDontDestroyOnLoad). </summary>
        static void BuildPool(string name)
        {
            GameObject go = Root(name, typeof(Pool));
            Fill(go);
            JsonElement s;
            if (Settings.TryGet("pools", name, out s))
            {
                Settings.ApplyFields(go.GetComponent<Pool>(), s, go);
            }
            go.SetActive(true);
        }

        static void ApplySceneSettings(GameObject root)
        {
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                JsonElement s;
                if (c != null && Settings.TryGet("scene", c.GetType().Name, out s))
                {
                    Settings.ApplyFields(c, s, c.gameObject);
                }
            }
        }

        /// <summary> Blank placeholders for the null references of the tree's components (what the scene would hold). </summary>
        static void Fill(GameObject go)
        {
            EngineHost.FillPlaceholder(go);
        }

        static GameObject Root(string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            foreach (Type t in components)
            {
                go.AddComponent(t);
            }
            return go;
        }

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            return Child(parent, name, true, components);
        }

        /// <summary> A child of parent; if active, it wakes when its parent does (roots are built inactive). </summary>
        static GameObject Child(GameObject parent, string name, bool active, params Type[] components)
        {
            GameObject go = Root(name, components);
            go.transform.SetParent(parent.transform, false);
            if (active)
            {
                go.SetActive(true);
            }
            return go;
        }
    }
}
