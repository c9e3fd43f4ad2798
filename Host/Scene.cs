// The scene that Unity would load: the objects the game's scripts find by name, with their components
// and the inspector links between them. Slots that only hold art or text are blank objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace Host
{
	/// <summary>
	/// Build's order matters because Awake and OnEnable run only at EndScene, after every link
	/// below is set. N_Popup's Awake, for one, reads the couponClass that BuildPopup assigns.
	/// </summary>
	public static class Scene
	{
		// The scene's root objects, in the order they were made.
		public static readonly List<GameObject> Roots = new List<GameObject>();

		// Builds the scene as a scene load: Awake and OnEnable run once every object exists. The game's
		// singletons (a private static field of its own class) start again first, as in a new process;
		// the compiler's own classes are left alone.
		public static void Load()
		{
			// Each non-public static field whose type is its own declaring class is set to null. A
			// private static Main field on Main is cleared; a public one, or one of another type,
			// is kept. Types marked CompilerGenerated or named with a leading "<" are skipped.
			foreach (FieldInfo f in typeof(Main).Assembly.GetTypes().Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute)) && !t.Name.StartsWith("<"))
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic)))
				if (f.FieldType == f.DeclaringType) f.SetValue(null, null);
			// Only this load's roots stay listed, so Commands.Show walks the current scene alone.
			Roots.Clear();
			Engine.BeginScene();
			// Build must stay between these two calls so no Awake runs before the objects it finds
			// by name exist.
			Build();
			Engine.EndScene();
		}

		/// <summary>
		/// Only parentless objects go into Roots. Children are reached through their root, as
		/// Commands.Show does with GetComponentsInChildren.
		/// </summary>
		static GameObject Obj(string name, Transform parent, params Type[] types)
		{
			GameObject g = new GameObject(name);
			foreach (Type t in types) g.AddComponent(t);
			if (parent == null) Roots.Add(g);
			else g.transform.SetParent(parent);
			return g;
		}
		static T Add<T>(string name, Transform parent) where T : Component { return Obj(name, parent, typeof(T)).GetComponent<T>(); }
		static RectTransform Rt(string name, Transform parent, params Type[] types)
		{
			// RectTransform is added ahead of the other types, so the object's transform is a
			// RectTransform and the cast holds.
			return (RectTransform)Obj(name, parent, new[] { typeof(RectTransform) }.Concat(types).ToArray()).transform;
		}
		static T Ui<T>(string name, Transform parent) where T : Component { return Rt(name, parent, typeof(T)).GetComponent<T>(); }
		static Text Txt(string name, Transform parent) { return Ui<Text>(name, parent); }
		static Image Img(string name, Transform parent) { return Ui<Image>(name, parent); }
		static Button Btn(string name, Transform parent) { return Rt(name, parent, typeof(Button)).GetComponent<Button>(); }
		/// <summary>
		/// Names are name plus index in order. Row("skillTxt", p, 4, Txt) makes skillTxt0 to
		/// skillTxt3, so array slot i matches suffix i.
		/// </summary>
		static T[] Row<T>(string name, Transform parent, int n, Func<string, Transform, T> make)
		{
			return Enumerable.Range(0, n).Select(i => make(name + i, parent)).ToArray();
		}
		/// <summary>
		/// Deactivates the component's object and hands the component back, so it can wrap a maker
		/// inline.
		/// </summary>
		static T Off<T>(T c) where T : Component { c.gameObject.SetActive(false); return c; }
		// The buttons' OnClick as the scene's inspector sets it: their script's uiBtnClick(first + i).
		static void Link(Action<int> uiBtnClick, int first, params Button[] buttons)
		{
			// n is copied inside the loop so each listener keeps its own number. Linking ten
			// buttons from first 4 sends 4, 5, … 13.
			for (int i = 0; i < buttons.Length; i++) { int n = first + i; buttons[i].onClick.AddListener(() => uiBtnClick(n)); }
		}
		/// <summary>
		/// A root object carrying RectTransform, Canvas and T together.
		/// </summary>
		static T Canvas<T>(string name) where T : Component { return Rt(name, null, typeof(Canvas), typeof(T)).GetComponent<T>(); }

		static void Build()
		{
			// DataSet and EasySaveManager share the DataObject, and Main is linked to its DataSet
			// by hand.
			GameObject data = Obj("DataObject", null, typeof(DataSet), typeof(EasySaveManager));
			Main main = Add<Main>("GameMain", null);
			main.gameObject.AddComponent<AnimResourcesManager>();
			main._dataSet = data.GetComponent<DataSet>();
			main.SSM = main.gameObject.AddComponent<SocialShareManager>();
			main.CMC = main.gameObject.AddComponent<CountryManagerClass>();
			// Three children of GameMain, Weather0 to Weather2.
			main.WeatherObjects = Row("Weather", main.transform, 3, (n, p) => Obj(n, p));

			foreach (string n in new[] { "Game_Effect_AudioSource", "Game_Scene_AudioSource", "Game_Magic_AudioSource",
				"Game_PickObjecct_AudioSource", "Game_Effect_Other_AudioSource", "Game_Magic_Other_AudioSource",
				"Game_PickObject_Other_AudioSource", "UI_Audio", "UI_Spin_Audio" })
				Add<AudioSource>(n, null);

			// A_Popup's reward texts and image sit under its popupPanel; Commands.Show hides this
			// root while isAnimate is false.
			A_Popup a = Canvas<A_Popup>("A_PopupObject");
			a.popupPanel = Rt("popupPanel", a.transform);
			a.txtRewardDescription = Txt("txtRewardDescription", a.popupPanel);
			a.txtRewardValue = Txt("txtRewardValue", a.popupPanel);
			a.imgRewardValue = Img("imgRewardValue", a.popupPanel);

			BuildPopup();
			BuildSkillPopup();
			Add<ParseManagerClass>("ParseInitializeBehaviour", null);
			Add<OpenIABManager>("OpenIABManager", null);
			Add<OpenSocialServiceManager>("OpenSocialObject", null).myProfileTexture = new Texture2D(128, 128);
			Add<AdvertiseClass>("ADSObject", null);
			Add<GoogleAdMob>("ADMobObject", null);
			BuildMainScene();
			BuildTitleScene();
			BuildMatchingScene();

			AnimCanvasControl anim = Add<AnimCanvasControl>("AnimCanvas", null);
			anim.UiPanel = Rt("UiPanel", anim.transform);
			Rt("ImageObject", anim.UiPanel, typeof(Image), typeof(CanvasGroup));

			// The four network components share one object, whose PhotonView gets the fixed id 1.
			GameObject multi = Obj("MultiController", null, typeof(MultiConnector), typeof(ShowStatusWhenConnecting), typeof(ConnectAndJoinRandom), typeof(PhotonView));
			multi.GetComponent<ShowStatusWhenConnecting>().main = main;
			multi.GetComponent<PhotonView>().viewID = 1;
			Add<SingleGameControl>("SingleGameController", null);
			// The camera object is a child of CameraObject and carries the MainCamera tag, the tag
			// Unity's Camera.main looks up.
			Obj("Main Camera", Add<CameraMoveMent>("CameraObject", null).transform, typeof(Camera)).tag = "MainCamera";
			BuildControls();

			Transform fence = Obj("FenceObject", null).transform;
			foreach (string n in new[] { "pyramid0", "pyramid1", "palmtree0", "palmtree1", "palmtree2", "palmtree3" }) Obj(n, fence);
			Add<MeshRenderer>("Ground", null).sharedMaterial = new Material((Shader)null);
		}

		// The common popup; its input field and description are also the coupon form's.
		static void BuildPopup()
		{
			N_Popup n = Add<N_Popup>("N_PopupObject", null);
			// The panel is both stored on the popup and kept in p as the parent of everything
			// after it.
			Transform p = n.popupPanel = Rt("popupPanel", n.transform);
			n.txtTitle = Txt("txtTitle", p);
			n.txtDescription = Txt("txtDescription", p);
			n.imgIcon = Img("imgIcon", p);
			n.inputField = Ui<InputField>("inputField", p);
			n.inputField.textComponent = Txt("inputText", n.inputField.transform);
			// Thirteen buttons, each with a child Text named Text that N_Popup.setButton reaches
			// through GetComponentInChildren. Link makes button i call uiBtnClick(i).
			n.btnPopup = Row("btnPopup", p, 13, (k, t) => { Button b = Btn(k, t); Txt("Text", b.transform); return b; });
			Link(n.uiBtnClick, 0, n.btnPopup);
			CouponClass coupon = n.couponClass = Add<CouponClass>("CouponObject", null);
			coupon.url = Environment.GetEnvironmentVariable("COUPON_URL")
				?? "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("COUPON_PORT") ?? "8089") + "/";
			coupon.receiveDataText = n.txtDescription;
			coupon.inputCouponText = n.inputField.textComponent;
		}

		static void BuildSkillPopup()
		{
			S_Popup s = Add<S_Popup>("S_PopupObject", null);
			// The skill panel starts inactive.
			Transform p = s.panSkill = Off(Rt("panSkill", s.transform));
			// Each of the four upgrade buttons carries a CanvasGroup next to its Button.
			s.btnSkillUpgrade = Row("btnSkillUpgrade", p, 4, (n, t) => { Button b = Btn(n, t); b.gameObject.AddComponent<CanvasGroup>(); return b; });
			// The close button calls uiBtnClick(0); the next Link gives the upgrade buttons 1 to
			// 4.
			Link(s.uiBtnClick, 0, Btn("btnSkillClose", p));
			Link(s.uiBtnClick, 1, s.btnSkillUpgrade);
			s.txtSkillTitle = Txt("txtSkillTitle", p);
			s.txtSkillName = Row("txtSkillName", p, 4, Txt);
			s.txtSkillDescription = Row("txtSkillDescription", p, 4, Txt);
			s.txtSkillTime = Row("txtSkillTime", p, 4, Txt);
			s.txtSkillRequire = Row("txtSkillRequire", p, 4, Txt);
			s.txtSkillUnlock = Row("txtSkillUnlock", p, 4, Txt);
			// The upgrade mark rows hold five images each, the text rows four.
			s.imgShieldUpgrade = Row("imgShieldUpgrade", p, 5, Img);
			s.imgSpeedUpgrade = Row("imgSpeedUpgrade", p, 5, Img);
			s.imghintUpgrade = Row("imghintUpgrade", p, 5, Img);
			s.imgGiantUpgrade = Row("imgGiantUpgrade", p, 5, Img);
			s.imgGold = Row("imgGold", p, 4, Img);
			s.starEffect = Rt("starEffect", p, typeof(Image), typeof(Animation)).GetComponent<Image>();
			s.lightEffect = Rt("lightEffect", p, typeof(Image), typeof(Animation)).GetComponent<Image>();
		}

		static void BuildMainScene()
		{
			MainScene m = Canvas<MainScene>("MainSceneCanvas");
			Transform p = m.UiPanel = Rt("UiPanel", m.transform);
			m.leftBtn_0 = Btn("leftBtn_0", p); m.leftBtn_1 = Btn("leftBtn_1", p); m.leftBtn_2 = Btn("leftBtn_2", p);
			m.leftBtn_3 = Btn("leftBtn_3", p); m.leftBtn_4 = Btn("leftBtn_4", p);
			m.centerBtn_0 = Btn("centerBtn_0", p);
			m.rightBtn_0 = Btn("rightBtn_0", p); m.rightBtn_1 = Btn("rightBtn_1", p); m.rightBtn_2 = Btn("rightBtn_2", p);
			m.rightBtn_3 = Btn("rightBtn_3", p); m.rightBtn_4 = Btn("rightBtn_4", p);
			m.goldPlusBtn = Btn("goldPlusBtn", p); m.gemPlusBtn = Btn("gemPlusBtn", p);
			// back, the center button, play, the pets' skills 0 to 3, roulette, shop, gold and gem ads, ranking
			Link(m.uiBtnClick, 0, m.leftBtn_0, m.centerBtn_0, m.rightBtn_4);
			// rightBtn_0 to rightBtn_3 call 4 to 7, leftBtn_1 calls 8, goldPlusBtn 9, gemPlusBtn
			// 10, and leftBtn_2 to leftBtn_4 call 11 to 13.
			Link(m.uiBtnClick, 4, m.rightBtn_0, m.rightBtn_1, m.rightBtn_2, m.rightBtn_3, m.leftBtn_1, m.goldPlusBtn, m.gemPlusBtn,
				m.leftBtn_2, m.leftBtn_3, m.leftBtn_4);
			m.leftTxt_0 = Txt("leftTxt_0", p); m.leftTxt_1 = Txt("leftTxt_1", p); m.leftTxt_2 = Txt("leftTxt_2", p);
			m.centerTxt_0 = Txt("centerTxt_0", p); m.centerTxt_1 = Txt("centerTxt_1", p);
			m.centerTxt_2 = Txt("centerTxt_2", p); m.centerTxt_3 = Txt("centerTxt_3", p);
			m.rightTxt_0 = Txt("rightTxt_0", p); m.rightTxt_1 = Txt("rightTxt_1", p);
			m.rightTxt_2 = Txt("rightTxt_2", p); m.rightTxt_3 = Txt("rightTxt_3", p);
			m.skillTxt = Row("skillTxt", p, 4, Txt);
			m.centerImg_0 = Img("centerImg_0", p); m.centerImg_1 = Img("centerImg_1", p); m.centerImg_2 = Img("centerImg_2", p);
			m.skillImg = Row("skillImg", p, 4, Img);
			m.skillDimImg = Row("skillDimImg", p, 4, Img);
			m.titleImg = Img("titleImg", p); m.arrowImg_0 = Img("arrowImg_0", p);
			// Five inactive images per skill, named for skill 0 skillUpgradeImg_0_0 to
			// skillUpgradeImg_0_4.
			Func<string, Image[]> marks = n => Row(n, p, 5, (k, t) => Off(Img(k, t)));
			m.skillUpgradeImg_0 = marks("skillUpgradeImg_0_"); m.skillUpgradeImg_1 = marks("skillUpgradeImg_1_");
			m.skillUpgradeImg_2 = marks("skillUpgradeImg_2_"); m.skillUpgradeImg_3 = marks("skillUpgradeImg_3_");
			m.goldPlusImg = Img("goldPlusImg", p); m.gemPlusImg = Img("gemPlusImg", p);
		}

		static void BuildTitleScene()
		{
			// TitleScene gets a plain root without Canvas or RectTransform, unlike the other scene
			// roots.
			TitleScene t = Add<TitleScene>("TitleSceneCanvas", null);
			Transform title = t.TitlePanel = Rt("TitlePanel", t.transform);
			t.playBtn = Btn("playBtn", title).gameObject;
			// The notice button starts inactive.
			t.noticeBtn_0 = Off(Btn("noticeBtn_0", title));
			// Play, achieve, info, community, gift and setting call 0 to 5. Ranking and notice
			// call 13 and 14, close 6, and the setting buttons 7 to 12.
			Link(t.uiBtnClick, 0, t.playBtn.GetComponent<Button>(), Btn("achieveBtn", title), Btn("infoBtn", title),
				Btn("communityBtn", title), Btn("giftBtn", title), Btn("settingBtn", title));
			Link(t.uiBtnClick, 13, Btn("rankingBtn", title), t.noticeBtn_0);
			// An empty array rather than null, so code looping over it finds nothing.
			t.iosBtns = new Button[0];
			Transform pop = t.PopupPanel = Rt("PopupPanel", t.transform);
			t.titleTxt = Txt("titleTxt", pop);
			Link(t.uiBtnClick, 6, Btn("closeBtn", pop));
			t.InfoPanel = Rt("InfoPanel", pop);
			t.descriptionTxt = Txt("descriptionTxt", t.InfoPanel);
			t.AchievePanel = Rt("AchievePanel", pop);
			// The achievement list's PopupList sits on AchievePanel with a contentPanel child.
			t.AchievePanel.gameObject.AddComponent<PopupList>().contentPanel = Rt("contentPanel", t.AchievePanel);
			Transform set = t.SetPanel = Rt("SetPanel", pop);
			t.nameSettingTxt = Txt("nameSettingTxt", set); t.nameTxt = Txt("nameTxt", set);
			t.soundSettingTxt = Txt("soundSettingTxt", set); t.qualitySettingTxt = Txt("qualitySettingTxt", set);
			t.qualitySettingTxt_0 = Txt("qualitySettingTxt_0", set); t.qualitySettingTxt_1 = Txt("qualitySettingTxt_1", set);
			t.qualitySettingTxt_2 = Txt("qualitySettingTxt_2", set);
			// The setting buttons show their state by their image.
			Func<string, Button> lit = n => Rt(n, set, typeof(Image), typeof(Button)).GetComponent<Button>();
			t.soundBtn_0 = lit("soundBtn_0"); t.soundBtn_1 = lit("soundBtn_1");
			t.qualityBtn_0 = lit("qualityBtn_0"); t.qualityBtn_1 = lit("qualityBtn_1"); t.qualityBtn_2 = lit("qualityBtn_2");
			Link(t.uiBtnClick, 7, t.soundBtn_0, t.soundBtn_1, t.qualityBtn_0, t.qualityBtn_1, t.qualityBtn_2, Btn("nameBtn", set));
		}

		static void BuildMatchingScene()
		{
			MatchingScene m = Canvas<MatchingScene>("MatchingSceneCanvas");
			Transform p = m.UiPanel = Rt("UiPanel", m.transform);
			// titleImage, tGold and pGold are SpriteRenderer objects, not UI images.
			m.titleImage = Add<SpriteRenderer>("titleImage", p).gameObject;
			m.myCountryImage = Ui<RawImage>("myCountryImage", p);
			m.myProfileImage = Ui<RawImage>("myProfileImage", p);
			m.opCountryImage = Ui<RawImage>("opCountryImage", p);
			// Nine opponent images, opProfileImage0 to opProfileImage8.
			m.opProfileImages = Row("opProfileImage", p, 9, Ui<RawImage>);
			m.opProfileDummyImage = Ui<RawImage>("opProfileDummyImage", p);
			m.tGold = Add<SpriteRenderer>("tGold", p).gameObject;
			m.pGold = Add<SpriteRenderer>("pGold", p).gameObject;
			m.myName = Txt("myName", p); m.opName = Txt("opName", p);
			m.myGold = Txt("myGold", p); m.opGold = Txt("opGold", p);
		}

		static void BuildControls()
		{
			InGameUIControl c = Canvas<InGameUIControl>("MobilePadcraftControls");
			Transform ui = c.UiPanel = Rt("UiPanel", c.transform);
			Img("myRankObject", ui);
			c.ReadyCountImage = Img("ReadyCountImage", ui);
			Transform panel = Rt("Panel", ui);
			Txt("MyText", panel); Txt("OtherText", panel);
			Txt("text_gold", ui); Txt("text_gem", ui); Rt("image_gold", ui); Rt("image_gem", ui);
			Btn("viewPointButton", ui);
			c.skillText = Row("skillText", ui, 4, Txt);
			// PlayerData.instance is read during Build, before any Awake runs. Each skill name
			// gets a button tagged SkillBtn with a CoolTimeButton bound to ui, plus name-prefixed
			// ImageObjectDuring and ImageObjectDuring_dim objects beside it.
			foreach (string n in PlayerData.instance.GetSkillNames())
			{
				Button b = Btn(n, ui);
				b.tag = "SkillBtn";
				b.gameObject.AddComponent<CoolTimeButton>().UiPanel = (RectTransform)ui;
				Img("Image", b.transform); Img("btn_bg", b.transform); Txt("Text", b.transform);
				Rt(n + "ImageObjectDuring", ui); Img(n + "ImageObjectDuring_dim", ui);
			}
			c.PadPanel = Rt("PadPanel", c.transform);
			// The move pad sits under PadPanel; the look pad under PadLook has the LookPad object.
			Jpad move = Ui<Jpad>("Jpad", c.PadPanel);
			Rt("UpRight", c.PadPanel); Rt("UpLeft", c.PadPanel);
			c.PadLook = Rt("PadLook", c.transform);
			Jpad look = Ui<Jpad>("JpadLook", c.PadLook);
			look.lookPad = Rt("LookPad", c.PadLook).gameObject;
			// These are the axis names the host's axis command passes to
			// CrossPlatformInputManager.SetAxis.
			move.horizontalAxisName = "Horizontal"; move.verticalAxisName = "Vertical";
			look.horizontalAxisName = "Mouse X"; look.verticalAxisName = "Mouse Y";
		}
	}
}
