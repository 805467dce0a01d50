//------------------------------------------------------------------------------
// The game's input actions (Input.inputactions), in the shape Unity's Input System generates
// from that asset: one property per action map, built here with the Input System's own API.
//------------------------------------------------------------------------------
using System;
using UnityEngine.InputSystem;

/// <summary>
/// Wraps one InputActionAsset built in code: every map and action is created in the constructor and
/// kept in readonly fields, a struct per map exposes them, and nothing fires until the asset or a
/// map is enabled. Declared in the global namespace, this type is what Input means in other
/// global-namespace files, ahead of UnityEngine.Input brought in by a using directive.
/// </summary>
public class Input : IDisposable
{
    /// <summary>
    /// Set only by the constructor; this object owns the asset, and Dispose destroys it.
    /// </summary>
    public InputActionAsset asset { get; }

    public Input()
    {
        // InputActionAsset is a ScriptableObject, so it is made with CreateInstance; each Input
        // gets its own asset, and enabling one instance's actions does not enable another's.
        asset = UnityEngine.ScriptableObject.CreateInstance<InputActionAsset>();
        // General
        m_General = asset.AddActionMap("General");
        // Each AddBinding adds another control path to the same action, so either Escape or the
        // gamepad Start button performs OpenMenu.
        m_General_OpenMenu = m_General.AddAction("OpenMenu", InputActionType.Button);
        m_General_OpenMenu.AddBinding("<Keyboard>/escape");
        m_General_OpenMenu.AddBinding("<Gamepad>/start");
        // Load
        m_Load = asset.AddActionMap("Load");
        // DialogCutscene
        m_DialogCutscene = asset.AddActionMap("DialogCutscene");
        m_DialogCutscene_Skip = m_DialogCutscene.AddAction("Skip", InputActionType.Button);
        // Space is also bound to Player.Jump and MiniGame.Attack, and the left mouse button to
        // Player.Shot and MiniGame.Attack; when several of these maps are enabled together, one
        // press performs an action in each.
        m_DialogCutscene_Skip.AddBinding("<Keyboard>/space");
        m_DialogCutscene_Skip.AddBinding("<Mouse>/leftButton");
        m_DialogCutscene_Skip.AddBinding("<Gamepad>/buttonSouth");
        m_DialogCutscene_SkipAll = m_DialogCutscene.AddAction("SkipAll", InputActionType.Button);
        // Tab and gamepad Select are also bound to WeapMenu.Close and Player.OpenWeaponsMenu;
        // which of these a press performs depends only on which maps are enabled.
        m_DialogCutscene_SkipAll.AddBinding("<Keyboard>/tab");
        m_DialogCutscene_SkipAll.AddBinding("<Gamepad>/select");
        // Console
        m_Console = asset.AddActionMap("Console");
        m_Console_Open = m_Console.AddAction("Open", InputActionType.Button);
        // The Console map's three actions have keyboard bindings only: F1, backquote and F5.
        m_Console_Open.AddBinding("<Keyboard>/f1");
        m_Console_Console = m_Console.AddAction("Console", InputActionType.Button);
        m_Console_Console.AddBinding("<Keyboard>/backquote");
        m_Console_RestartLevel = m_Console.AddAction("RestartLevel", InputActionType.Button);
        m_Console_RestartLevel.AddBinding("<Keyboard>/f5");
        // WeapMenu
        m_WeapMenu = asset.AddActionMap("WeapMenu");
        m_WeapMenu_Close = m_WeapMenu.AddAction("Close", InputActionType.Button);
        m_WeapMenu_Close.AddBinding("<Keyboard>/tab");
        m_WeapMenu_Close.AddBinding("<Gamepad>/select");
        // Note
        m_Note = asset.AddActionMap("Note");
        m_Note_Prev = m_Note.AddAction("Prev", InputActionType.Button);
        // Q, E and Backspace: E is shared with Player.Interaction and Car.Interaction, and
        // Backspace with Domofon.Close.
        m_Note_Prev.AddBinding("<Keyboard>/q");
        m_Note_Next = m_Note.AddAction("Next", InputActionType.Button);
        m_Note_Next.AddBinding("<Keyboard>/e");
        m_Note_Close = m_Note.AddAction("Close", InputActionType.Button);
        m_Note_Close.AddBinding("<Keyboard>/backspace");
        // Domofon
        m_Domofon = asset.AddActionMap("Domofon");
        m_Domofon_Close = m_Domofon.AddAction("Close", InputActionType.Button);
        m_Domofon_Close.AddBinding("<Keyboard>/backspace");
        // MiniGame
        m_MiniGame = asset.AddActionMap("MiniGame");
        m_MiniGame_Attack = m_MiniGame.AddAction("Attack", InputActionType.Button);
        m_MiniGame_Attack.AddBinding("<Keyboard>/space");
        m_MiniGame_Attack.AddBinding("<Mouse>/leftButton");
        // A Value action reports a continuous reading rather than a single press.
        m_MiniGame_Move = m_MiniGame.AddAction("Move", InputActionType.Value);
        // The 2DVector composite turns the four keys into one Vector2: D alone reads (1, 0), S
        // alone (0, -1), and in its default normalized mode W and D together read about (0.71,
        // 0.71).
        m_MiniGame_Move.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/w").With("Down", "<Keyboard>/s").With("Left", "<Keyboard>/a").With("Right", "<Keyboard>/d");
        // The stick is a second binding of the same action; the action follows whichever bound
        // control is actuated most.
        m_MiniGame_Move.AddBinding("<Gamepad>/leftStick");
        // Player
        m_Player = asset.AddActionMap("Player");
        m_Player_Move = m_Player.AddAction("Move", InputActionType.Value);
        // The 1DAxis composite gives a float: A alone reads -1, D alone +1, and both together 0
        // under the composite's default setting.
        m_Player_Move.AddCompositeBinding("1DAxis").With("Negative", "<Keyboard>/a").With("Positive", "<Keyboard>/d");
        // The stick's x axis is bound directly and reads between -1 and 1.
        m_Player_Move.AddBinding("<Gamepad>/leftStick/x");
        m_Player_Jump = m_Player.AddAction("Jump", InputActionType.Button);
        m_Player_Jump.AddBinding("<Keyboard>/space");
        m_Player_Jump.AddBinding("<Gamepad>/buttonSouth");
        m_Player_Dash = m_Player.AddAction("Dash", InputActionType.Button);
        m_Player_Dash.AddBinding("<Keyboard>/leftShift");
        m_Player_Dash.AddBinding("<Gamepad>/buttonEast");
        m_Player_PlatformDown = m_Player.AddAction("PlatformDown", InputActionType.Button);
        // S also drives MiniGame.Move downward and Car.MultiplierLeft.
        m_Player_PlatformDown.AddBinding("<Keyboard>/s");
        m_Player_PlatformDown.AddBinding("<Gamepad>/dpad/down");
        m_Player_Interaction = m_Player.AddAction("Interaction", InputActionType.Button);
        m_Player_Interaction.AddBinding("<Keyboard>/e");
        m_Player_Interaction.AddBinding("<Gamepad>/buttonNorth");
        m_Player_DialogonGame = m_Player.AddAction("DialogonGame", InputActionType.Button);
        m_Player_DialogonGame.AddBinding("<Keyboard>/f");
        m_Player_DialogonGame.AddBinding("<Gamepad>/buttonWest");
        m_Player_Shot = m_Player.AddAction("Shot", InputActionType.Button);
        m_Player_Shot.AddBinding("<Mouse>/leftButton");
        m_Player_Shot.AddBinding("<Gamepad>/rightTrigger");
        // Aim and AimGamepad are separate actions for mouse and gamepad, so code must read both to
        // cover both devices.
        m_Player_Aim = m_Player.AddAction("Aim", InputActionType.Button);
        m_Player_Aim.AddBinding("<Mouse>/rightButton");
        m_Player_AimGamepad = m_Player.AddAction("AimGamepad", InputActionType.Button);
        m_Player_AimGamepad.AddBinding("<Gamepad>/leftTrigger");
        // Bound to the pointer position, read as a Vector2 in screen pixels.
        m_Player_AimTargeting = m_Player.AddAction("AimTargeting", InputActionType.Value);
        m_Player_AimTargeting.AddBinding("<Mouse>/position");
        // The gamepad counterpart reads the right stick as a Vector2 with each axis between -1 and
        // 1.
        m_Player_AimGameoadTargeting = m_Player.AddAction("AimGameoadTargeting", InputActionType.Value);
        m_Player_AimGameoadTargeting.AddBinding("<Gamepad>/rightStick");
        // The six direct weapon slots are bound to number keys 1 to 6 on the keyboard only;
        // NextWeap and PrevWeap below also take the gamepad shoulders.
        m_Player_FirstWeap = m_Player.AddAction("FirstWeap", InputActionType.Button);
        m_Player_FirstWeap.AddBinding("<Keyboard>/1");
        m_Player_SecondWeap = m_Player.AddAction("SecondWeap", InputActionType.Button);
        m_Player_SecondWeap.AddBinding("<Keyboard>/2");
        m_Player_ThirdWeap = m_Player.AddAction("ThirdWeap", InputActionType.Button);
        m_Player_ThirdWeap.AddBinding("<Keyboard>/3");
        m_Player_FourthWeap = m_Player.AddAction("FourthWeap", InputActionType.Button);
        m_Player_FourthWeap.AddBinding("<Keyboard>/4");
        m_Player_FifthWeap = m_Player.AddAction("FifthWeap", InputActionType.Button);
        m_Player_FifthWeap.AddBinding("<Keyboard>/5");
        m_Player_SixthWeap = m_Player.AddAction("SixthWeap", InputActionType.Button);
        m_Player_SixthWeap.AddBinding("<Keyboard>/6");
        m_Player_NextWeap = m_Player.AddAction("NextWeap", InputActionType.Button);
        m_Player_NextWeap.AddBinding("<Keyboard>/period");
        m_Player_NextWeap.AddBinding("<Gamepad>/rightShoulder");
        m_Player_PrevWeap = m_Player.AddAction("PrevWeap", InputActionType.Button);
        m_Player_PrevWeap.AddBinding("<Keyboard>/comma");
        m_Player_PrevWeap.AddBinding("<Gamepad>/leftShoulder");
        m_Player_OpenWeaponsMenu = m_Player.AddAction("OpenWeaponsMenu", InputActionType.Button);
        m_Player_OpenWeaponsMenu.AddBinding("<Keyboard>/tab");
        m_Player_OpenWeaponsMenu.AddBinding("<Gamepad>/select");
        // Car
        m_Car = asset.AddActionMap("Car");
        // Car driving uses plain Buttons on D and A rather than a composite, so each reads as
        // pressed or not; D and A also drive Player.Move and MiniGame.Move.
        m_Car_Accel = m_Car.AddAction("Accel", InputActionType.Button);
        m_Car_Accel.AddBinding("<Keyboard>/d");
        m_Car_Brakes = m_Car.AddAction("Brakes", InputActionType.Button);
        m_Car_Brakes.AddBinding("<Keyboard>/a");
        m_Car_MultiplierLeft = m_Car.AddAction("MultiplierLeft", InputActionType.Button);
        m_Car_MultiplierLeft.AddBinding("<Keyboard>/s");
        m_Car_MultiplierRight = m_Car.AddAction("MultiplierRight", InputActionType.Button);
        m_Car_MultiplierRight.AddBinding("<Keyboard>/w");
        m_Car_Interaction = m_Car.AddAction("Interaction", InputActionType.Button);
        m_Car_Interaction.AddBinding("<Keyboard>/e");
        // Menu
        m_Menu = asset.AddActionMap("Menu");
        m_Menu_Close = m_Menu.AddAction("Close", InputActionType.Button);
        m_Menu_Close.AddBinding("<Keyboard>/escape");
    }

    /// <summary>
    /// Object.Destroy takes effect at the end of the current frame rather than at once.
    /// </summary>
    public void Dispose()
    {
        UnityEngine.Object.Destroy(asset);
    }

    /// <summary>
    /// Enables every map in the asset, including those that share keys; a single map is enabled
    /// through its struct, such as Player.Enable().
    /// </summary>
    public void Enable()
    {
        asset.Enable();
    }

    /// <summary>
    /// Disables all maps at once, whichever way each was enabled.
    /// </summary>
    public void Disable()
    {
        asset.Disable();
    }

    // General
    private readonly InputActionMap m_General;
    /// <summary>
    /// Actions sit in readonly fields set only in the constructor, and the struct views return
    /// these same objects on every access.
    /// </summary>
    private readonly InputAction m_General_OpenMenu;
    /// <summary>
    /// Each map struct holds only a reference to its Input, so a view made on every property access
    /// is cheap and all views read and change the same map; enabling through one is seen through
    /// any other.
    /// </summary>
    public struct GeneralActions
    {
        private Input m_Wrapper;
        public GeneralActions(Input wrapper) { m_Wrapper = wrapper; }
        public InputAction OpenMenu => m_Wrapper.m_General_OpenMenu;
        /// <summary>
        /// Returns the map itself, for calls the struct does not wrap, such as FindAction.
        /// </summary>
        public InputActionMap Get() { return m_Wrapper.m_General; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        /// <summary>
        /// Reads the map's own state, so it is true after the map is enabled directly or through
        /// Input.Enable.
        /// </summary>
        public bool enabled => Get().enabled;
    }
    public GeneralActions General => new GeneralActions(this);

    // Load
    private readonly InputActionMap m_Load;
    /// <summary>
    /// With no actions, LoadActions only forwards Get, Enable, Disable and enabled.
    /// </summary>
    public struct LoadActions
    {
        private Input m_Wrapper;
        public LoadActions(Input wrapper) { m_Wrapper = wrapper; }
        public InputActionMap Get() { return m_Wrapper.m_Load; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
    }
    public LoadActions Load => new LoadActions(this);

    // DialogCutscene
    private readonly InputActionMap m_DialogCutscene;
    private readonly InputAction m_DialogCutscene_Skip;
    private readonly InputAction m_DialogCutscene_SkipAll;
    public struct DialogCutsceneActions
    {
        private Input m_Wrapper;
        public DialogCutsceneActions(Input wrapper) { m_Wrapper = wrapper; }
        public InputAction Skip => m_Wrapper.m_DialogCutscene_Skip;
        public InputAction SkipAll => m_Wrapper.m_DialogCutscene_SkipAll;
        public InputActionMap Get() { return m_Wrapper.m_DialogCutscene; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
    }
    public DialogCutsceneActions DialogCutscene => new DialogCutsceneActions(this);

    // Console
    private readonly InputActionMap m_Console;
    private readonly InputAction m_Console_Open;
    private readonly InputAction m_Console_Console;
    private readonly InputAction m_Console_RestartLevel;
    public struct ConsoleActions
    {
        private Input m_Wrapper;
        public ConsoleActions(Input wrapper) { m_Wrapper = wrapper; }
        public InputAction Open => m_Wrapper.m_Console_Open;
        /// <summary>
        /// Inside Input, the simple name Console refers to the ConsoleActions property declared
        /// below, not System.Console, so code in this class needs the full name for the latter.
        /// </summary>
        public InputAction Console => m_Wrapper.m_Console_Console;
        public InputAction RestartLevel => m_Wrapper.m_Console_RestartLevel;
        public InputActionMap Get() { return m_Wrapper.m_Console; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
    }
    public ConsoleActions Console => new ConsoleActions(this);

    // WeapMenu
    private readonly InputActionMap m_WeapMenu;
    private readonly InputAction m_WeapMenu_Close;
    public struct WeapMenuActions
    {
        private Input m_Wrapper;
        public WeapMenuActions(Input wrapper) { m_Wrapper = wrapper; }
        public InputAction Close => m_Wrapper.m_WeapMenu_Close;
        public InputActionMap Get() { return m_Wrapper.m_WeapMenu; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
    }
    /// <summary>
    /// Each such property builds a fresh struct on every read; keeping one and reusing it is
    /// equivalent.
    /// </summary>
    public WeapMenuActions WeapMenu => new WeapMenuActions(this);

    // Note
    private readonly InputActionMap m_Note;
    private readonly InputAction m_Note_Prev;
    private readonly InputAction m_Note_Next;
    private readonly InputAction m_Note_Close;
    public struct NoteActions
    {
        private Input m_Wrapper;
        public NoteActions(Input wrapper) { m_Wrapper = wrapper; }
        public InputAction Prev => m_Wrapper.m_Note_Prev;
        public InputAction Next => m_Wrapper.m_Note_Next;
        public InputAction Close => m_Wrapper.m_Note_Close;
        public InputActionMap Get() { return m_Wrapper.m_Note; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
    }
    public NoteActions Note => new NoteActions(this);

    // Domofon
    private readonly InputActionMap m_Domofon;
    private readonly InputAction m_Domofon_Close;
    public struct DomofonActions
    {
        private Input m_Wrapper;
        public DomofonActions(Input wrapper) { m_Wrapper = wrapper; }
        public InputAction Close => m_Wrapper.m_Domofon_Close;
        public InputActionMap Get() { return m_Wrapper.m_Domofon; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
    }
    public DomofonActions Domofon => new DomofonActions(this);

    // MiniGame
    private readonly InputActionMap m_MiniGame;
    private readonly InputAction m_MiniGame_Attack;
    private readonly InputAction m_MiniGame_Move;
    public struct MiniGameActions
    {
        private Input m_Wrapper;
        public MiniGameActions(Input wrapper) { m_Wrapper = wrapper; }
        public InputAction Attack => m_Wrapper.m_MiniGame_Attack;
        public InputAction Move => m_Wrapper.m_MiniGame_Move;
        public InputActionMap Get() { return m_Wrapper.m_MiniGame; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
    }
    public MiniGameActions MiniGame => new MiniGameActions(this);

    // Player
    private readonly InputActionMap m_Player;
    /// <summary>
    /// Twenty actions, created in the constructor in this same order.
    /// </summary>
    private readonly InputAction m_Player_Move;
    private readonly InputAction m_Player_Jump;
    private readonly InputAction m_Player_Dash;
    private readonly InputAction m_Player_PlatformDown;
    private readonly InputAction m_Player_Interaction;
    private readonly InputAction m_Player_DialogonGame;
    private readonly InputAction m_Player_Shot;
    private readonly InputAction m_Player_Aim;
    private readonly InputAction m_Player_AimGamepad;
    private readonly InputAction m_Player_AimTargeting;
    private readonly InputAction m_Player_AimGameoadTargeting;
    private readonly InputAction m_Player_FirstWeap;
    private readonly InputAction m_Player_SecondWeap;
    private readonly InputAction m_Player_ThirdWeap;
    private readonly InputAction m_Player_FourthWeap;
    private readonly InputAction m_Player_FifthWeap;
    private readonly InputAction m_Player_SixthWeap;
    private readonly InputAction m_Player_NextWeap;
    private readonly InputAction m_Player_PrevWeap;
    private readonly InputAction m_Player_OpenWeaponsMenu;
    /// <summary>
    /// The Player map shares keys with DialogCutscene, WeapMenu, Note, MiniGame and Car, as noted
    /// at its bindings.
    /// </summary>
    public struct PlayerActions
    {
        private Input m_Wrapper;
        public PlayerActions(Input wrapper) { m_Wrapper = wrapper; }
        /// <summary>
        /// Reads a float from the 1DAxis composite or from the stick's x axis.
        /// </summary>
        public InputAction Move => m_Wrapper.m_Player_Move;
        public InputAction Jump => m_Wrapper.m_Player_Jump;
        public InputAction Dash => m_Wrapper.m_Player_Dash;
        public InputAction PlatformDown => m_Wrapper.m_Player_PlatformDown;
        public InputAction Interaction => m_Wrapper.m_Player_Interaction;
        public InputAction DialogonGame => m_Wrapper.m_Player_DialogonGame;
        public InputAction Shot => m_Wrapper.m_Player_Shot;
        public InputAction Aim => m_Wrapper.m_Player_Aim;
        public InputAction AimGamepad => m_Wrapper.m_Player_AimGamepad;
        public InputAction AimTargeting => m_Wrapper.m_Player_AimTargeting;
        public InputAction AimGameoadTargeting => m_Wrapper.m_Player_AimGameoadTargeting;
        public InputAction FirstWeap => m_Wrapper.m_Player_FirstWeap;
        public InputAction SecondWeap => m_Wrapper.m_Player_SecondWeap;
        public InputAction ThirdWeap => m_Wrapper.m_Player_ThirdWeap;
        public InputAction FourthWeap => m_Wrapper.m_Player_FourthWeap;
        public InputAction FifthWeap => m_Wrapper.m_Player_FifthWeap;
        public InputAction SixthWeap => m_Wrapper.m_Player_SixthWeap;
        public InputAction NextWeap => m_Wrapper.m_Player_NextWeap;
        public InputAction PrevWeap => m_Wrapper.m_Player_PrevWeap;
        public InputAction OpenWeaponsMenu => m_Wrapper.m_Player_OpenWeaponsMenu;
        public InputActionMap Get() { return m_Wrapper.m_Player; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
    }
    public PlayerActions Player => new PlayerActions(this);

    // Car
    private readonly InputActionMap m_Car;
    /// <summary>
    /// Every Car action is a Button with one keyboard binding and no gamepad binding.
    /// </summary>
    private readonly InputAction m_Car_Accel;
    private readonly InputAction m_Car_Brakes;
    private readonly InputAction m_Car_MultiplierLeft;
    private readonly InputAction m_Car_MultiplierRight;
    private readonly InputAction m_Car_Interaction;
    public struct CarActions
    {
        private Input m_Wrapper;
        public CarActions(Input wrapper) { m_Wrapper = wrapper; }
        public InputAction Accel => m_Wrapper.m_Car_Accel;
        public InputAction Brakes => m_Wrapper.m_Car_Brakes;
        public InputAction MultiplierLeft => m_Wrapper.m_Car_MultiplierLeft;
        public InputAction MultiplierRight => m_Wrapper.m_Car_MultiplierRight;
        public InputAction Interaction => m_Wrapper.m_Car_Interaction;
        public InputActionMap Get() { return m_Wrapper.m_Car; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
    }
    public CarActions Car => new CarActions(this);

    // Menu
    private readonly InputActionMap m_Menu;
    private readonly InputAction m_Menu_Close;
    public struct MenuActions
    {
        private Input m_Wrapper;
        public MenuActions(Input wrapper) { m_Wrapper = wrapper; }
        public InputAction Close => m_Wrapper.m_Menu_Close;
        public InputActionMap Get() { return m_Wrapper.m_Menu; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
    }
    /// <summary>
    /// The Menu map's only action, Close, shares Escape with General.OpenMenu, so with both maps
    /// enabled one press performs both.
    /// </summary>
    public MenuActions Menu => new MenuActions(this);
}
