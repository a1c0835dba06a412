// The host: it does what Unity does for this game. It builds the scene, sends Start and Update
// in the player loop, and reads the player's input lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Batch;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the whole scene in its constructor and then drives it one input line at a time. Run turns
/// each line into input for one frame, a number of frames, a printout of the scene, or a reflective
/// method call. Frame sends Start to new objects and then Update to all of them. FillSlots puts a
/// fresh object into every empty inspector slot, so scripts never meet a null reference they expect
/// the scene to provide.
/// </summary>
public class Game {
    /// <summary>
    /// DeclaredOnly limits Get and Set to fields declared on the object's own runtime type, so Fill
    /// walks the base classes one level at a time.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    /// <summary>
    /// With FlattenHierarchy, public and protected static methods of base classes are found as
    /// well; instance methods of base classes come without it.
    /// </summary>
    const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
        | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

    // UIManager's slots that the scene keeps on a panel: the panel first, then its parts by name.
    static readonly string[][] panelParts = {
        new[] { "startPanel", "shopButtonMain", "gameCenterAnimator", "socialbutton", "leaderboardbuttonGO",
            "achievementsbuttonGO", "newBannerMain", "moreGamesButton", "rateMyAppButton" },
        new[] { "inGamePanel", "hud", "record" },
        new[] { "gameOverPanel", "gameOver", "shopButtonGameOver", "EveryplayButton", "shareButton", "tapjoyBanner",
            "newBannerGameOver" },
        new[] { "lotteryPanel", "lotteryBg", "lotteryText" },
        new[] { "lotteryNotEnoughPanel", "coinsToNextLabel" },
        new[] { "settingsPanel", "musicSlider", "sfxSlider", "restorePurchase" },
        new[] { "RateMyAppPanel", "getCoinsText" },
    };

    /// <summary>
    /// Every object the constructor makes hangs under this root. It stays inactive from the start
    /// of the constructor until both FillSlots passes are done.
    /// </summary>
    readonly GameObject root = new GameObject("Scene");
    /// <summary>
    /// Objects that have already been sent Start. An object created during a frame gets its Start
    /// at the start of the next frame.
    /// </summary>
    readonly HashSet<GameObject> started = new HashSet<GameObject>();

    /// <summary>
    /// Set through Application.quitting; Main stops reading lines once it is true.
    /// </summary>
    public bool HasQuit { get; private set; }

    public UIManager UI { get { return Singleton<UIManager>.Instance; } }

    public static void Main() {
        Game game = new Game();
        string line;
        // Stops at the end of input or on quit, then destroys the scene.
        while (!game.HasQuit && (line = Console.ReadLine()) != null) {
            game.Run(line);
        }
        game.Close();
    }

    public Game() {
        Application.quitting += OnQuit;
        root.SetActive(false);

        ControllersManager controllers = Add<ControllersManager>("ControllersManager", root);
        controllers.notificationManager = Add<NotificationManager>("notification", controllers.gameObject);
        controllers.notificationManager.gameObject.SetActive(false);
        controllers.recorderController = Add<RecorderController>("recorder", controllers.gameObject);
        Add<AnalyticsManager>("AnalyticsManager", root);
        Add<SocialManager>("SocialManager", root);
        Add<TapJoyManager>("TapJoyManager", root);
        Add<UnityAdsManager>("UnityAdsManager", root);
        Add<Valrolix.InAppPurchase.PurchaseManager>("PurchaseManager", root);
        Add<SoundController>("SoundController", root);

        DailyRewardManager daily = Add<DailyRewardManager>("DailyRewardManager", root);
        // Set reaches private serialized fields by name, as the inspector would.
        Set(daily, "minTimeMinutes", 360);
        Set(daily, "notification", controllers.notificationManager);

        TerrainController terrain = Add<TerrainController>("Terrain", root);
        // Two background pieces, terrain1 at z 0 and terrain2 at z 100.
        for (int i = 0; i < 2; i++) {
            BackgroundTerrainWatchdog piece = Add<BackgroundTerrainWatchdog>("terrain" + (i + 1), terrain.gameObject);
            piece.transform.position = new Vector3(0f, 0f, i * 100f);
            Set(piece, "displacement", 200f);
        }
        Add<Collider>("TerrainBGWatchdog", root);

        GameManager gameManager = Add<GameManager>("GameManager", root);
        gameManager.coinsToLottery = 20;
        gameManager.hasAds = true;
        gameManager.URL_TO_SHARE = "https://play.google.com/store/apps/details?id=com.samplestudio.jumper";
        Set(gameManager, "terrainController", terrain);

        BatchManager batch = Add<BatchManager>("BatchManager", root);
        Set(batch, "batchPlugin", Add<BatchPlugin>("BatchPlugin", batch.gameObject));
        Set(batch, "useBatchPush", true);
        Set(batch, "gCMSenderID", "123456789012");
        // ApiKey is found by name in BatchManager's assembly; passing true allows a non-public
        // constructor.
        object keys = Activator.CreateInstance(typeof(BatchManager).Assembly.GetType("ApiKey"), true);
        Set(keys, "dev", "DEV-API-KEY");
        Set(keys, "live", "LIVE-API-KEY");
        Set(batch, "androidApiKey", keys);

        UIManager ui = Add<UIManager>("UIManager", root);
        ui.recorderController = controllers.recorderController;
        // The first pass creates UIManager's RateMyAppPanel object, which the next line needs as
        // the host of RateMyAppManager.
        FillSlots();
        Add(typeof(RateMyAppManager), (GameObject)Get(ui, "RateMyAppPanel"));

        Add<EntryLottery>("EntryLottery", root);
        Add<RotateAnimationLottery>("lotteryWheel", root);
        Animator doors = Add<Animator>("lotteryDoors", root);
        Add<Animator>("lotteryBox", doors.gameObject);
        doors.AddBehaviour("Closed", new DisableChildAnimation());
        // A second pass fills the slots of the components added since the first one.
        FillSlots();
        ((GameObject)Get(gameManager, "jumper")).SetActive(false);

        root.SetActive(true);
        StartPass();
    }

    // One input line, then the screen it leaves.
    public void Run(string line) {
        // A blank line returns at once and prints no screen line.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) {
            return;
        }
        try {
            // "key Escape" sets keyUp, and "touch Began" sets one touch. Either one makes the
            // branch below run exactly one frame. A "key" line with any other word count leaves
            // keyUp null and falls through to Call.
            Input.keyUp = words[0] == "key" && words.Length == 2 ? Enum.Parse<KeyCode>(words[1], true) : (KeyCode?)null;
            if (words[0] == "touch" && words.Length == 2) {
                Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(words[1], true) } };
            }
            if (Input.keyUp != null || Input.touches.Length != 0) {
                Frame();
            } else if (words[0] == "frame" && words.Length <= 2) {
                // "frame" runs one frame and "frame 5" runs five.
                Frame(words.Length == 2 ? int.Parse(words[1]) : 1);
            } else if (words[0] == "look" && words.Length == 1) {
                foreach (GameObject go in Object.FindObjectsOfType<GameObject>().Where(go => go.transform.parent == null)) {
                    Look(go, 0);
                }
            } else if (words.Length < 2 || !Call(words)) {
                Console.WriteLine("cannot use: " + line);
            }
        } catch (TargetInvocationException e) {
            Console.WriteLine("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        } catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException) {
            Console.WriteLine("cannot use: " + line);
        } catch (Exception e) {
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        } finally {
            Input.keyUp = null;
            Input.touches = new Touch[0];
        }
        // Printed after every non-blank line, errors included.
        Console.WriteLine("screen: " + UI.CurrentScreenState);
    }

    public void Frame(int count = 1) {
        for (int i = 0; i < count; i++) {
            // Start comes first, so objects created in the previous frame are started before their
            // first Update.
            StartPass();
            foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) {
                go.SendMessage("Update");
            }
        }
    }

    public void Close() {
        Application.quitting -= OnQuit;
        // Passing true also finds inactive roots, so hidden objects are destroyed too.
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>(true).Where(go => go.transform.parent == null)) {
            Object.Destroy(go);
        }
    }

    void OnQuit() {
        HasQuit = true;
    }

    void StartPass() {
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) {
            // HashSet.Add returns false for an object already seen, which keeps Start to once per
            // object.
            if (started.Add(go)) {
                go.SendMessage("Start");
            }
        }
    }

    // <object> <Method> [arg ...]: a scene object's name or a type's, its component's method or a
    // static one, with the words turned into the parameters' types.
    bool Call(string[] words) {
        GameObject go = Find(words[0]);
        // A type name is tried as well. When no object has that name and the type is a Component,
        // the first object carrying it is used, inactive ones included.
        Type type = typeof(UIManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == words[0]);
        if (go == null && type != null && typeof(Component).IsAssignableFrom(type)) {
            go = Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(o => o.GetComponent(type) != null);
        }
        // Without an object, the type itself is the only target, so only static methods can be
        // reached. If neither an object nor a type is found, the null is filtered out and the call
        // returns false.
        IEnumerable<object> targets = go != null ? go.GetComponents<Component>() : new object[] { type };
        foreach (object target in targets.Where(t => t != null)) {
            Type targetType = target as Type ?? target.GetType();
            // Overloads are tried in the order reflection lists them; the first one whose
            // parameters bind is invoked, and the rest are ignored.
            foreach (MethodInfo method in targetType.GetMethods(Methods).Where(m => m.Name == words[1])) {
                object[] args = Bind(method.GetParameters(), words.Skip(2).ToArray());
                if (args != null) {
                    object result = method.Invoke(method.IsStatic ? null : target, args);
                    if (method.ReturnType != typeof(void)) {
                        Console.WriteLine("returns: " + result);
                    }
                    return true;
                }
            }
        }
        return false;
    }

    object[] Bind(ParameterInfo[] parameters, string[] words) {
        // Returns null when there are too many words or a required parameter is left without a
        // word. For f(int a, int b = 5) with the words ["3"], the arguments become [3, 5].
        if (words.Length > parameters.Length || parameters.Skip(words.Length).Any(p => !p.IsOptional)) {
            return null;
        }
        try {
            return parameters.Select((p, i) => i < words.Length ? Convert(words[i], p.ParameterType) : p.DefaultValue).ToArray();
        } catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException) {
            return null;
        }
    }

    object Convert(string word, Type type) {
        if (type.IsEnum) {
            // Enum names are matched case-insensitively.
            return Enum.Parse(type, word, true);
        }
        if (type == typeof(string) || type.IsPrimitive) {
            // The invariant culture makes "1.5" parse the same whatever the machine's locale.
            return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        }
        GameObject go = Find(word);
        if (type == typeof(GameObject) && go != null) {
            return go;
        }
        if (typeof(Component).IsAssignableFrom(type) && go != null && go.GetComponent(type) != null) {
            return go.GetComponent(type);
        }
        // As a last resort, the word may name a public static property of that type that also
        // returns that type. Anything else throws ArgumentException, which Bind catches.
        PropertyInfo named = type.GetProperty(word, BindingFlags.Public | BindingFlags.Static);
        if (named == null || named.PropertyType != type) {
            throw new ArgumentException(word);
        }
        return named.GetValue(null);
    }

    static GameObject Find(string name) {
        // With duplicate names, the first object found wins; inactive objects are searched too.
        return Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(go => go.name == name);
    }

    // Every shown object, with its label's text or its image's sprite.
    void Look(GameObject go, int depth) {
        // An inactive object is skipped together with all of its children.
        if (!go.activeInHierarchy) {
            return;
        }
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        // Each level is indented by two spaces; a label's text is shown in quotes and a sprite's
        // name in brackets.
        Console.WriteLine(new string(' ', 2 * depth) + go.name + (text != null ? " \"" + text.text + "\"" : "")
            + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : ""));
        foreach (Transform child in go.transform) {
            Look(child.gameObject, depth + 1);
        }
    }

    static T Add<T>(string name, GameObject parent) where T : Component {
        return (T)Add(typeof(T), new GameObject(name), parent);
    }

    static Component Add(Type type, GameObject go, GameObject parent = null) {
        // With a null parent, the object stays where it is, as the RateMyAppManager host does.
        if (parent != null) {
            go.transform.SetParent(parent.transform);
        }
        return go.AddComponent(type);
    }

    // Every empty inspector slot of the scene's scripts gets an object of its own, named after the
    // slot; panels, windows and banners start hidden.
    void FillSlots() {
        int filled;
        // Repeats until a pass fills nothing, because a component added in one pass may have empty
        // slots of its own.
        do {
            filled = 0;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>(true)) {
                filled += Fill(behaviour);
            }
        } while (filled > 0);
    }

    int Fill(MonoBehaviour owner) {
        int filled = 0;
        // Walks from the runtime type up to MonoBehaviour; with DeclaredOnly, each field is seen
        // exactly once.
        for (Type type = owner.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
            foreach (FieldInfo field in type.GetFields(Fields)) {
                Type slot = field.FieldType;
                // Public or SerializeField fields, the ones the inspector would show. Fields
                // already set, such as terrainController, are left alone.
                bool inspected = field.IsPublic || field.IsDefined(typeof(SerializeField));
                if (!inspected || field.GetValue(owner) != null
                    || !(slot == typeof(GameObject) || slot == typeof(Sprite) || typeof(Component).IsAssignableFrom(slot))) {
                    continue;
                }
                filled++;
                if (slot == typeof(Sprite)) {
                    // A sprite gets no object, only a fresh Sprite named after the field.
                    field.SetValue(owner, new Sprite { name = field.Name });
                    continue;
                }
                GameObject go = new GameObject(field.Name);
                go.transform.SetParent(PanelOf(owner, field.Name).transform);
                string lower = field.Name.ToLowerInvariant();
                // Case-insensitive: "gameOverPanel" and "newBannerMain" start hidden, while "hud"
                // starts shown.
                go.SetActive(!(lower.Contains("panel") || lower.Contains("window") || lower.Contains("banner")));
                field.SetValue(owner, slot == typeof(GameObject) ? go : go.AddComponent(slot));
            }
        }
        return filled;
    }

    static GameObject PanelOf(MonoBehaviour owner, string slot) {
        // For UIManager only, the first row in which a later name is a prefix of the slot gives
        // the parent. For example, "gameOverText" starts with "gameOver", so it goes under
        // gameOverPanel. The panel slot itself is excluded, and that panel's own slot must already
        // hold an object.
        string[] parts = owner is UIManager
            ? panelParts.FirstOrDefault(p => p[0] != slot && p.Skip(1).Any(slot.StartsWith)) : null;
        return parts != null ? (GameObject)Get(owner, parts[0]) : owner.gameObject;
    }

    static object Get(object owner, string field) {
        // An unknown field name makes GetField return null, so this line throws
        // NullReferenceException.
        return owner.GetType().GetField(field, Fields).GetValue(owner);
    }

    static void Set(object owner, string field, object value) {
        owner.GetType().GetField(field, Fields).SetValue(owner, value);
    }
}
