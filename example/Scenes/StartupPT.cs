// The start scene: MenuControl with its screens, the help window, music and sound buttons, Facebook
// buttons, LoadEffects (shared art for the board effects) and the test menu.
using UnityEngine;
using UnityEngine.UI;
using FbStatus = FacebookStatus.fbStatus;

public static class StartupScene
{
	public const string Name = "StartupPT";

	public static void Build()
	{
		Make.Cam();
		GameObject ui = Make.Root();
		MenuControl menu = Make.Add<MenuControl>("MenuControl", ui);
		menu.screenLogo = Make.Obj("Logo", ui);
		Make.Txt("LogoText", menu.screenLogo, "Seeds");
		menu.screenMenu = Make.Obj("Menu", ui);
		menu.crossWindow = Make.Obj("CrossWindow", ui);
		// no level map screen in this scene: "LevelMap" loads the level map scene
		GameObject m = menu.screenMenu;
		Make.Btn("Play", m, () => menu.ChangeScreenState("LevelMap"), "Play");

		GameObject help = Make.Obj("HelpWindow", ui);
		HelpWindow hw = help.AddComponent<HelpWindow>();
		GameObject panel = Make.Obj("HelpPanel", help);
		((RectTransform)panel.transform).sizeDelta = new Vector2(600, 800);
		panel.AddComponent<Bounce>();
		hw.header = Make.Txt("HelpHeader", panel);
		hw.content = Make.Txt("HelpContent", panel);
		hw.image = Make.Img("HelpImage", panel);
		hw.logos = Make.Arts("helpLogo", 6);
		hw.button = Make.Btn("HelpNext", panel, hw.Next, "More").GetComponentInChildren<Text>();
		Make.Btn("HelpBack", panel, hw.Back, "Back");
		Make.Btn("HelpClose", panel, hw.Close, "X");
		Make.Btn("Help", m, () => help.SetActive(true), "Help");

		// the AudioPlayer lives in the first scene
		Make.Btn("Music", m, () => GameControl.audioPlayer.toggleBGM(), "Music");
		Make.Btn("Sound", m, () => GameControl.audioPlayer.toggleFX(), "Sound");

		Make.Fb("FBLogin", m, FbStatus.onLogin, true, fb => fb.FBLogin());
		Make.Fb("FBLogout", m, FbStatus.onLogin, false, fb => fb.FBLogout());
		Make.Fb("FBInvite", m, FbStatus.onInit, false, fb => fb.FBInvite(false));
		Make.Fb("FBShare", m, FbStatus.onInit, false, fb => fb.FBShare(GameControl.GameSharePlant));

		LoadEffects fx = Make.Add<LoadEffects>("LoadEffects", null);
		fx.glossyFront = Make.Art("glossyFront");
		fx.glossyBack = Make.Art("glossyBack");
		fx.removesEffect = Make.SpritePrefab("removesEffect");
		fx.flyingNumberEffect = Make.SpritePrefab("flyingNumberEffect");
		fx.numberFont = new Font { name = "numbers" };
		fx.badges = new[] { Make.Art("discount20"), Make.Art("discount40"), Make.Art("discount70") };
		fx.orderMarkGood = Make.Art("orderMarkGood");
		fx.orderMarkBad = Make.Art("orderMarkBad");

		// shown only when GameControl.EnableTestMenu
		GameObject test = Make.Obj("TestMenu", ui, typeof(TestMenu));
		Make.Txt("TestMenuText", test, "Test menu");
	}
}
