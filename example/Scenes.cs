// The scenes as the game's editor would lay them out: for each scene name a builder that creates
// the objects, adds the scripts and wires their fields. Missing art is a blank placeholder.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every scene of the game in code. Register pairs each scene name with a builder method,
/// and Boot registers them, adds the camera object and loads the first level. A builder creates its
/// objects through small helpers that each make a named child, add one component and set a field or
/// two. It then stores the created widgets in the public fields of the scene's scripts, so those
/// scripts find their references already set. Buttons hold no handlers: each carries a
/// UIButtonMessage naming a method to call on a target, usually the scene root or the panel object.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Names under which Register files the Record and Inventory builders; passing one to Boot
	/// opens that scene.
	/// </summary>
	public const string RECORD = "scnRecord";
	public const string INVENTORY = "inventory";

	/// <summary>Registers every builder with the engine's LoadLevel.</summary>
	public static void Register()
	{
		// Each call pairs a scene name with the builder to run for it, so a scene's objects come
		// from its builder rather than from stored data.
		Host.RegisterScene(GD.SCN_STATION, Station);
		Host.RegisterScene(GD.SCN_STORE, Store);
		Host.RegisterScene(GD.SCN_SELECT, Select);
		Host.RegisterScene(GD.SCN_RESULT, Result);
		Host.RegisterScene(GD.SCN_LOADING, Loading);
		// All four race names share one builder, so the four race scenes get identical objects and
		// positions; anything that differs between them has to come from the scripts, not from
		// here.
		foreach (string race in new[] { GD.SCN_RACE00, GD.SCN_RACE01, GD.SCN_RACE02, GD.SCN_RACE03 })
		{
			Host.RegisterScene(race, Race);
		}
		Host.RegisterScene(RECORD, Record);
		Host.RegisterScene(INVENTORY, Inventory);
	}

	/// <summary>The first scene: the persistent "Main Camera" that sets up the payment SDK, then the named scene.</summary>
	public static void Boot(string level)
	{
		// Register has to come before LoadLevel, or the first scene would be loaded with no
		// builder paired to its name.
		Register();
		// Made before LoadLevel, so it exists ahead of every object that the first scene's builder
		// creates.
		new GameObject("Main Camera").AddComponent<JoyUnitySdkDemo>();
		Application.LoadLevel(level);
	}

	/// <summary>
	/// The parent is set before localPosition because assigning a parent keeps the world position;
	/// in the other order the coordinates would end up world-relative. With a null parent the
	/// object is a root, so for example Obj("PrevPage", touch, -960) sits 960 units left of the
	/// touch panel, while Obj("LightPos", null, 0, 5, 0) sits at world (0, 5, 0).
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Only this object is switched off; its children stay active, so activating the panel alone
	/// shows everything under it, since activeInHierarchy follows the parent.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.active = false;
		return go;
	}

	/// <summary>
	/// Always makes a new child object named after the widget, never reuses one; callers that need
	/// more components on it add them to the returned component's gameObject.
	/// </summary>
	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Without a sprite name the image stays blank; only the lock, coin, price background and fail
	/// images below get one.
	/// </summary>
	static UISprite Image(string name, GameObject parent, string spriteName = "")
	{
		UISprite sprite = Add<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// The click is not handled by the button itself: the UIButtonMessage added here calls function
	/// on target, which must be the object whose script has that method, such as the scene root for
	/// msgStart or the panel object for msgExitBack.
	/// </summary>
	static UIImageButton Button(string name, GameObject parent, GameObject target, string function)
	{
		UIImageButton button = Add<UIImageButton>(name, parent);
		Message(button.gameObject, target, function, UIButtonMessage.Trigger.OnClick);
		return button;
	}

	/// <summary>A button that acts while held: one message on press, another on release.</summary>
	static void HoldButton(string name, GameObject parent, GameObject target, string press, string release)
	{
		// Button wires press as an OnClick message first; switching that trigger to OnPress makes
		// it the press message, and a second UIButtonMessage then carries the release.
		// GetComponent returns the first UIButtonMessage, the one Button added, so this order
		// matters: adding the release message first would have its trigger overwritten instead.
		// For example LeftBtn sends msgLeftMove on press and msgLRMoveStop on release.
		GameObject go = Button(name, parent, target, press).gameObject;
		go.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
		Message(go, target, release, UIButtonMessage.Trigger.OnRelease);
	}

	static void Message(GameObject button, GameObject target, string function, UIButtonMessage.Trigger trigger)
	{
		// Adds a new UIButtonMessage on every call, so one object can hold several, each with its
		// own trigger and method.
		UIButtonMessage msg = button.AddComponent<UIButtonMessage>();
		msg.target = target;
		msg.functionName = function;
		msg.trigger = trigger;
	}

	static UICheckbox Check(string name, GameObject parent)
	{
		return Add<UICheckbox>(name, parent);
	}

	/// <summary>
	/// Every scene root gets its scene script and a BGMManager with one clip named after the scene;
	/// Scene&lt;SceneStore&gt;("Store") gives a clip named "StoreMusic". The AudioClip is created
	/// with nothing set but its name.
	/// </summary>
	static T Scene<T>(string name) where T : Scene
	{
		GameObject root = Obj(name, null);
		T scene = root.AddComponent<T>();
		root.AddComponent<BGMManager>().mClips = new[] { new AudioClip { name = name + "Music" } };
		return scene;
	}

	static void Station()
	{
		// Built before the scene, so MainPanel starts first: Unity fixes no order among Start calls.
		GameObject panel = Obj("MainPanel", null);
		SceneStation scene = Scene<SceneStation>("Station");
		GameObject root = scene.gameObject;
		panel.AddComponent<UIPanel>();
		MainPanel main = panel.AddComponent<MainPanel>();
		// The scene script holds the panel's UIPanel and MainPanel holds the scene root, so each
		// side can reach the other.
		scene.mMainPanel = panel.GetComponent<UIPanel>();
		main.mSceneObj = root;
		main.mMoneyLabel = Label("Money", panel);
		// Every main button targets the scene root, so these seven msg handlers must be on a
		// script of that object, not on the panel.
		main.mButtons = new[]
		{
			Button("StartBtn", panel, root, "msgStart"),
			Button("StoreBtn", panel, root, "msgStore"),
			Button("ResultBtn", panel, root, "msgResult"),
			Button("SettingBtn", panel, root, "msgSetting"),
			Button("ExitBtn", panel, root, "msgExit"),
			Button("EvaluateBtn", panel, root, "msgEvaluate"),
			Button("UpdateBtn", panel, root, "msgUpdate"),
		};

		// The three dialogs below are children of MainPanel. Only YesBtn goes to the scene root;
		// NoBtn and every setting and bonus control go to the panel object, so those handlers must
		// be on one of its components.
		main.mExitPanel = Hidden("ExitPanel", panel);
		Button("YesBtn", main.mExitPanel, root, "msgExitGame");
		Button("NoBtn", main.mExitPanel, panel, "msgExitBack");

		main.mSettingPanel = Hidden("SettingPanel", panel);
		main.mMusicCheck = Check("MusicSwitch", main.mSettingPanel);
		// A checkbox reports its click through a UIButtonMessage, just as the buttons do.
		Message(main.mMusicCheck.gameObject, panel, "msgMusicSwitch", UIButtonMessage.Trigger.OnClick);
		main.mSoundCheck = Check("SoundSwitch", main.mSettingPanel);
		Message(main.mSoundCheck.gameObject, panel, "msgSoundSwitch", UIButtonMessage.Trigger.OnClick);
		Button("SettingBackBtn", main.mSettingPanel, panel, "msgSettingBack");

		main.mContinuousPanel = Hidden("ContinuousPanel", panel);
		main.mContinuousDayLabel = Label("Day", main.mContinuousPanel);
		main.mContinuousMoneyLabel = Label("Bonus", main.mContinuousPanel);
		Button("ContinuousOkBtn", main.mContinuousPanel, panel, "msgExitContinuous");
	}

	static void Store()
	{
		SceneStore scene = Scene<SceneStore>("Store");
		GameObject root = scene.gameObject;
		// With a null parent StorePanel is a root object of its own, separate from the scene root;
		// all store widgets hang from it.
		scene.mPanel = Add<UIPanel>("StorePanel", null);
		GameObject panel = scene.mPanel.gameObject;
		scene.mMoneyLabel = Label("Money", panel);
		scene.mPrevPage = Button("PrevBtn", panel, root, "msgPrevPage");
		scene.mNextPage = Button("NextBtn", panel, root, "msgNextPage");
		scene.mPageMarks = new[] { Check("Page1", panel), Check("Page2", panel) };
		scene.mItems = new UISprite[3];
		scene.mPrices = new UILabel[3];
		scene.mBuyBtn = new UIImageButton[3];
		// Three slots, each an item image, a price label and a buy button at the same index; slot
		// i's button sends msgBuy(i+1), so slot 0 sends msgBuy1 and slot 2 sends msgBuy3.
		for (int i = 0; i < 3; i++)
		{
			scene.mItems[i] = Image("Item" + (i + 1), panel);
			scene.mPrices[i] = Label("Price" + (i + 1), panel);
			scene.mBuyBtn[i] = Button("BuyBtn" + (i + 1), panel, root, "msgBuy" + (i + 1));
		}
		scene.mItemImages = GD.mBuyToyItemName.ToArray();
		UIImageButton back = Button("BackBtn", panel, root, "msgBack");
		// Collects every button on the panel: previous, next and back first, then the three buy
		// buttons, six in all.
		scene.mPanelButtons = new[] { scene.mPrevPage, scene.mNextPage, back }.Concat(scene.mBuyBtn).ToArray();
		panel.AddComponent<ColorScaler>();

		// The no-money panel is a root apart from StorePanel; its back button comes back through
		// the out parameter into mMoneyBack.
		scene.mNoEnoughMoney = MoneyPanel(root, out scene.mMoneyBack);
	}

	static void Select()
	{
		SceneSelect scene = Scene<SceneSelect>("Select");
		GameObject root = scene.gameObject;
		scene.mMoneyLabel = Label("Money", root);
		scene.mBgImg = Image("Background", root);
		// These four-entry arrays line up by index with mScnImgNames and the two name arrays
		// below, so index 2 pairs bg02, machine02, name02 and name02_cn.
		scene.mBgImgNames = new[] { "bg00", "bg01", "bg02", "bg03" };
		scene.mPrevBtn = Button("PrevBtn", root, root, "msgPrevPage");
		scene.mNextBtn = Button("NextBtn", root, root, "msgNextPage");
		scene.mStartBtn = Button("StartBtn", root, root, "msgClickTouch");
		scene.mBackBtn = Button("BackBtn", root, root, "msgBack");
		scene.mEvaluateBtn = Button("EvaluateBtn", root, root, "msgEvaluate");
		scene.mUpdateBtn = Button("UpdateBtn", root, root, "msgUpdate");

		// These strings are child names, not sprites: Page creates each page's children under
		// exactly these names, so they must be set before the three Page calls below, and anything
		// looking children up by these names finds them there.
		scene.mScnImgCtrlName = "Image";
		scene.mScnNameCtrlName = "Name";
		scene.mScnPriceCtrlName = "Price";
		scene.mScnLockCtrlName = "Lock";
		scene.mScnMoneyCtrlName = "Coin";
		scene.mScnPriceBkCtrlName = "PriceBg";
		scene.mScnMarkCtrlNames = new[] { "Mark1", "Mark2" };
		scene.mScnImgNames = new[] { "machine00", "machine01", "machine02", "machine03" };
		scene.mScnNameDF = new[] { "name00", "name01", "name02", "name03" };
		scene.mScnNameCN = new[] { "name00_cn", "name01_cn", "name02_cn", "name03_cn" };

		// TouchPanel is its own root object; its target is the scene root, the same object the
		// buttons above send to.
		scene.mTouchPanel = Add<TouchPanel>("TouchPanel", null);
		scene.mTouchPanel.mTarget = root;
		GameObject touch = scene.mTouchPanel.gameObject;
		// Three pages 960 units apart on x under the touch panel: previous at -960, current at 0
		// and next at 960.
		scene.mPrevPage = Page("PrevPage", touch, -960, scene);
		scene.mMainPage = Page("MainPage", touch, 0, scene);
		scene.mNextPage = Page("NextPage", touch, 960, scene);
		touch.AddComponent<ColorScaler>();

		scene.mNoEnoughMoney = MoneyPanel(root, out scene.mMoneyBack);
	}

	/// <summary>The not-enough-money panel of the store and the machine select, with its back button.</summary>
	static UIPanel MoneyPanel(GameObject root, out UIImageButton back)
	{
		// Built as a separate root with its own UIPanel; only the back button links it to root,
		// which must be the scene object whose script has msgNoEnoughMoneyBack.
		UIPanel panel = Add<UIPanel>("NoMoneyPanel", null);
		Label("NoMoneyText", panel.gameObject, "Not enough coins");
		back = Button("MoneyBackBtn", panel.gameObject, root, "msgNoEnoughMoneyBack");
		return panel;
	}

	static UIPanel Page(string name, GameObject parent, float x, SceneSelect scene)
	{
		GameObject page = Obj(name, parent, x);
		// The tween starts disabled, so the page stays at its x until something enables it.
		page.AddComponent<TweenPosition>().enabled = false;
		Image(scene.mScnImgCtrlName, page);
		Image(scene.mScnNameCtrlName, page).gameObject.AddComponent<UISpriteNative>();
		Label(scene.mScnPriceCtrlName, page);
		// Lock, coin and price background are the only page sprites given names; the machine image
		// and name sprite start blank.
		Image(scene.mScnLockCtrlName, page, "lock");
		Image(scene.mScnMoneyCtrlName, page, "coin");
		Image(scene.mScnPriceBkCtrlName, page, "pricebg");
		foreach (string mark in scene.mScnMarkCtrlNames) Check(mark, page);
		// The UIPanel is added last and is what the caller keeps in mPrevPage, mMainPage or
		// mNextPage.
		return page.AddComponent<UIPanel>();
	}

	static void Loading()
	{
		// No scene subclass and no BGMManager here: the root gets the base Scene component
		// directly, and the label is a separate root.
		Obj("Loading", null).AddComponent<Scene>();
		Label("LoadingText", null, "Loading");
	}

	static void Result()
	{
		SceneResult scene = Scene<SceneResult>("Result");
		GameObject root = scene.gameObject;
		scene.mPrevPage = Button("PrevBtn", root, root, "msgPrevPage");
		scene.mNextPage = Button("NextBtn", root, root, "msgNextPage");
		Button("BackBtn", root, root, "msgBack");
		scene.mItemGetCount = 1;
		// Nine items, Item1 to Item9; each object holds a UISprite and a UISpriteNative, and
		// mItems keeps the UISpriteNative.
		scene.mItems = new UISpriteNative[9];
		for (int i = 0; i < scene.mItems.Length; i++)
		{
			scene.mItems[i] = Image("Item" + (i + 1), root).gameObject.AddComponent<UISpriteNative>();
		}
		scene.mPageMarks = new[] { Check("Page1", root), Check("Page2", root), Check("Page3", root) };
		// Each designation key k gives four sprite names, "titlek", "titlek_cn", "titlek_bg" and
		// "titlek_bg_cn"; all four arrays keep the order of GD.KEY_DESIGNATION, so index i matches
		// across them.
		string[] titles = GD.KEY_DESIGNATION.Select(t => "title" + t).ToArray();
		scene.mDesignation_df = titles;
		scene.mDesignation_cn = titles.Select(t => t + "_cn").ToArray();
		scene.mDesignation_bg_df = titles.Select(t => t + "_bg").ToArray();
		scene.mDesignation_bg_cn = titles.Select(t => t + "_bg_cn").ToArray();
	}

	static void Record()
	{
		SceneRecord scene = Scene<SceneRecord>("Record");
		GameObject root = scene.gameObject;
		// Five labels start empty; the four buttons below are not stored anywhere, because their
		// messages go straight to the scene root.
		scene.mPlayCnt = Label("PlayCnt", root);
		scene.mSuccessCnt = Label("SuccessCnt", root);
		scene.mFailureCnt = Label("FailureCnt", root);
		scene.mSuccessRate = Label("SuccessRate", root);
		scene.mItemKindCnt = Label("ItemKindCnt", root);
		Button("BackBtn", root, root, "msgBack");
		Button("ExitBtn", root, root, "msgExitGame");
		Button("UpdateBtn", root, root, "msgUpdate");
		Button("EvaluateBtn", root, root, "msgEvaluate");
	}

	static void Inventory()
	{
		InvDatabase db = Add<InvDatabase>("Database", null);
		string[] names = { "Sword", "Shield", "Armor", "Helmet" };
		for (int i = 0; i < names.Length; i++)
		{
			// Ids run 0 to 3 and each slot is cast from i + 1, so Sword takes the Slot value 1,
			// Shield 2, Armor 3 and Helmet 4.
			db.items.Add(new InvBaseItem { id16 = i, name = names[i], slot = (InvBaseItem.Slot)(i + 1) });
		}

		InvEquipment equipment = Add<InvEquipment>("Equipment", null);
		// Ids 0 and 2 are Sword and Armor in the list above.
		equipment.gameObject.AddComponent<EquipItems>().itemIDs = new[] { 0, 2 };
		foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body, InvBaseItem.Slot.Head })
		{
			// One slot object per listed Slot, named from the enum value, such as WeaponSlot; all
			// of them share the one InvEquipment.
			UIEquipmentSlot eq = Add<UIEquipmentSlot>(slot + "Slot", equipment.gameObject);
			eq.equipment = equipment;
			eq.slot = slot;
			eq.label = eq.gameObject.AddComponent<UILabel>();
		}

		UIItemStorage storage = Add<UIItemStorage>("Storage", null);
		// Four storage slots numbered 0 to 3 but named StorageSlot1 to StorageSlot4.
		for (int i = 0; i < 4; i++)
		{
			UIStorageSlot st = Add<UIStorageSlot>("StorageSlot" + (i + 1), storage.gameObject);
			st.storage = storage;
			st.slot = i;
			st.label = st.gameObject.AddComponent<UILabel>();
		}

		// EquipRandomItem sits on the button's own object and points at the same InvEquipment as
		// the slots.
		Add<UIImageButton>("RandomItemBtn", null).gameObject.AddComponent<EquipRandomItem>().equipment = equipment;
	}

	static void Race()
	{
		// The box first, so that its tweens are found before the scene asks for them.
		GameObject box = Obj("MainBox", null);
		MainBox mainBox = box.AddComponent<MainBox>();
		// The material is read once and handed to both tweens, so they act on one shared material.
		Material material = box.AddComponent<Renderer>().material;
		mainBox.tweenAlpha = new Texture { name = "boxAlpha" };
		mainBox.tweenTexture = new Texture { name = "boxTexture" };
		// Both tweens start disabled; alpha ping-pongs and texture loops once something enables
		// them.
		Tween_Alpha alpha = box.AddComponent<Tween_Alpha>();
		alpha.material = material;
		alpha.style = Object_Tweener.Style.PingPong;
		alpha.enabled = false;
		Tween_Texture texture = box.AddComponent<Tween_Texture>();
		texture.material = material;
		texture.style = Object_Tweener.Style.Loop;
		texture.enabled = false;

		GameObject camera = Obj("Camera", null, 0, 1, -10);
		MainCamera mainCamera = camera.AddComponent<MainCamera>();

		// The claw starts above the prize chute, at the scene's position.
		SceneRace scene = Scene<SceneRace>("Race");
		GameObject root = scene.gameObject;
		root.transform.position = new Vector3(-2, 3, -2);
		scene.mCamera = mainCamera;
		scene.mMainBox = mainBox;
		scene.mLight = Add<Light>("Light", null);
		// Fixed world points: the light at (0, 5, 0), the success light at (-2, 2, -4), one unit
		// above the success position at (-2, 1, -4).
		scene.mLightPos = Obj("LightPos", null, 0, 5, 0).transform;
		scene.mSuccessLightPos = Obj("SuccessLightPos", null, -2, 2, -4).transform;
		scene.mSuccessPos = Obj("SuccessPos", null, -2, 1, -4).transform;
		GameObject effect = Obj("SuccessEffect", null);
		effect.AddComponent<Renderer>();
		scene.mSuccessEffect = effect.AddComponent<Sprite>();
		scene.mSuccessEffect.mTextures = new[] { new Texture { name = "star0" }, new Texture { name = "star1" } };
		scene.mSuccessEffect.mFramePerSec = 12;

		// GamePanel writes mToyResults into the scene, so the scene has to exist before this call.
		scene.mGamePanel = GamePanel(root, scene);
		scene.mPlayerObj = Claw();

		GameObject floor = Obj("Floor", null);
		// The floor, the toys and the catcher all take their tags from SceneRace's static names,
		// so the tags set here and the names the scripts compare against cannot drift apart.
		floor.tag = SceneRace.mFloorTagName;
		floor.AddComponent<BoxCollider>();
		// Both regions report to the scene root. SuccessRegion at (-2, 0, -2) is directly under
		// the scene's position (-2, 3, -2), three units lower; SlipRegion sits at (-1, 2, -1).
		Region("SuccessRegion", root, "msgEnterFallSuccessRegion", -2, 0, -2);
		Region("SlipRegion", root, "msgEnterFallFailRegion", -1, 2, -1);

		Emitter emitter = Add<Emitter>("Emitter", null);
		scene.mEmitter = emitter;
		emitter.mCollider = Obj("EmitterCollider", emitter.gameObject);
		emitter.mRegion = Obj("EmitterRegion", emitter.gameObject);
		// Two box colliders under EmitterRegion, at local (1, 0.5, 1) and (1, 0.5, -1).
		Add<BoxCollider>("Box1", emitter.mRegion).transform.localPosition = new Vector3(1, 0.5f, 1);
		Add<BoxCollider>("Box2", emitter.mRegion).transform.localPosition = new Vector3(1, 0.5f, -1);
		// The two lists never overlap: every type in KEY_TOYTYPE that is not in mBuyToyItemName
		// goes to mObjectKinds, and each name in mBuyToyItemName goes to mBuyObjectKinds. Each
		// type gets its own object from ToyPrefab.
		emitter.mObjectKinds = GD.KEY_TOYTYPE.Where(t => !GD.mBuyToyItemName.Contains(t)).Select(ToyPrefab).ToArray();
		emitter.mBuyObjectKinds = GD.mBuyToyItemName.Select(ToyPrefab).ToArray();
	}

	static GameObject GamePanel(GameObject root, SceneRace scene)
	{
		GameObject panel = Obj("GamePanel", null);
		panel.AddComponent<UIPanel>();
		GamePanel game = panel.AddComponent<GamePanel>();
		// The TouchPanel shares the GamePanel's object and targets the scene root.
		panel.AddComponent<TouchPanel>().mTarget = root;
		game.mSceneObj = root;
		game.mMoneyLabel = Label("Money", panel);
		game.mExitBtn = Button("ExitBtn", panel, root, "msgExit");
		Button("EvaluateBtn", panel, root, "msgEvaluate");
		Button("UpdateBtn", panel, root, "msgUpdate");

		// Four dialogs start hidden. PutMoneyBtn is the only control here whose message goes to
		// the panel object rather than to the scene root.
		game.mMoneyPanel = Hidden("MoneyPanel", panel);
		game.mPutMoneyBtn = Button("PutMoneyBtn", game.mMoneyPanel, panel, "msgPutMoney");

		game.mCatchPanel = Hidden("CatchPanel", panel);
		game.mCatchBtn = Button("CatchBtn", game.mCatchPanel, root, "msgClickCatch");
		// Left and right share msgLRMoveStop and forward and back share msgFBMoveStop, so
		// releasing either button of a pair sends the same stop message.
		HoldButton("LeftBtn", game.mCatchPanel, root, "msgLeftMove", "msgLRMoveStop");
		HoldButton("RightBtn", game.mCatchPanel, root, "msgRightMove", "msgLRMoveStop");
		HoldButton("ForwardBtn", game.mCatchPanel, root, "msgForwardMove", "msgFBMoveStop");
		HoldButton("BackBtn", game.mCatchPanel, root, "msgBackMove", "msgFBMoveStop");

		game.mExitPanel = Hidden("ExitPanel", panel);
		Button("YesBtn", game.mExitPanel, root, "msgExitGame");
		Button("NoBtn", game.mExitPanel, root, "msgBack");

		game.mCountPanel = Hidden("CountPanel", panel);
		Button("CountOkBtn", game.mCountPanel, root, "msgExitCount");

		game.mFailSprite = Image("Fail", panel, "fail").gameObject;
		game.mFailSprite.active = false;
		// One result sprite per entry of GD.mCatchToyKindIndex, placed in world space at y 4 and z
		// -5, with x starting at -3 in steps of 2: the first at -3, the third at 1.
		game.mResults = new UISprite[GD.mCatchToyKindIndex.Length];
		for (int i = 0; i < game.mResults.Length; i++)
		{
			game.mResults[i] = Image("Result" + (i + 1), panel);
			game.mResults[i].transform.position = new Vector3(-3 + 2 * i, 4, -5);
		}
		// The scene gets the transforms of these same sprites, so SceneRace and GamePanel refer to
		// the same objects.
		scene.mToyResults = game.mResults.Select(r => r.transform).ToArray();
		return panel;
	}

	/// <summary>The claw prefab: the carriage (Player) holds the Catcher, whose rope chain carries the hooks and the check trigger.</summary>
	static GameObject Claw()
	{
		// Everything below is built under this one root, so the whole claw is a single hierarchy.
		GameObject claw = Host.Prefab("Claw");
		Player player = claw.AddComponent<Player>();
		claw.AddComponent<CharacterController>();
		GameObject catcherObj = Obj("Catcher", claw);
		catcherObj.tag = SceneRace.mCatcherPlayerTagName;
		Catcher catcher = catcherObj.AddComponent<Catcher>();
		catcherObj.AddComponent<Rigidbody>();
		catcherObj.AddComponent<BoxCollider>();
		// Player and Catcher point at each other.
		player.mCatcher = catcher;
		catcher.mPlayer = player;
		// The three crooks and CrookCheck hang from RopeChain, a child of Catcher, so they move
		// with that object.
		catcher.mRopeChain = Obj("RopeChain", catcherObj);
		catcher.mRope = catcher.mRopeChain.AddComponent<Rope>();
		catcher.mCrook1 = Add<Crook>("Crook1", catcher.mRopeChain);
		catcher.mCrook2 = Add<Crook>("Crook2", catcher.mRopeChain);
		catcher.mCrook3 = Add<Crook>("Crook3", catcher.mRopeChain);
		catcher.mCrookCheck = Add<CrookCheck>("CrookCheck", catcher.mRopeChain);
		catcher.mCrookCheck.gameObject.AddComponent<BoxCollider>();
		return claw;
	}

	static void Region(string name, GameObject target, string message, float x, float y, float z)
	{
		// Each region is a root object at a world position with its own BoxCollider, holding the
		// target object and message name it is given.
		FallRegion region = Add<FallRegion>(name, null);
		region.transform.position = new Vector3(x, y, z);
		region.gameObject.AddComponent<BoxCollider>();
		region.mTarget = target;
		region.mMessage = message;
	}

	/// <summary>A toy: its Toy and rigidbody on the root, its collider on a child part tagged "Toy".</summary>
	static GameObject ToyPrefab(string type)
	{
		GameObject toy = Host.Prefab(type);
		// mToyType keeps the same string that the prefab was made from.
		toy.AddComponent<Toy>().mToyType = type;
		toy.AddComponent<Rigidbody>();
		// The collider and the tag are on the child Body, not on the root that holds the Toy and
		// the Rigidbody.
		GameObject body = Obj("Body", toy);
		body.tag = SceneRace.mToyTagName;
		body.AddComponent<BoxCollider>();
		return toy;
	}
}
