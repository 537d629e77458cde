using System.Linq;
using UnityEngine;
using Xunit;

public class CarMenuTests : Scene
{
	HUD_CarMenu menu;

	static Texture2D Texture(string name) { return new Texture2D(100, 100) { name = name }; }

	static GameObject Car(string name, params string[] materials)
	{
		GameObject car = new GameObject(name);
		foreach (string m in materials)
		{
			GameObject part = new GameObject(m);
			part.transform.parent = car.transform;
			part.AddComponent<MeshRenderer>().materials = new[] { new Material { name = m }, new Material { name = m + " trim" } };
		}
		return car;
	}

	static string[] Materials(GameObject car)
	{
		return car.GetComponentsInChildren<MeshRenderer>().SelectMany(r => r.materials).Select(m => m.name).ToArray();
	}

	// The car menu's scene: a page for each of three cars, the sound player and the ad object.
	void Open(bool diamonds, bool video = false)
	{
		GameObject sound = new GameObject("Sound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundClass>().click = new AudioClip { name = "click" };
		if (video) new GameObject("Ads").AddComponent<adColony>();
		GameObject hud = new GameObject("HUD");
		hud.AddComponent<HUD_Bar>().barRect = new Rect(0, 0, 100, 10);
		hud.GetComponent<HUD_Bar>().barTexture = Texture("bar");
		menu = hud.AddComponent<HUD_CarMenu>();
		menu.diamonds = diamonds;
		menu.speed = true;
		menu.platformObject = new GameObject("Platform");
		menu.blockMaterial = new Material { name = "locked" };
		menu.diamondTexture = Texture("diamond");
		menu.homeTexture = Texture("home");
		menu.selectTexture = Texture("select");
		menu.unlockTexture = Texture("unlock");
		menu.speedTexture = Texture("speed");
		menu.leftArrowTexture = Texture("left");
		menu.rightArrowTexture = Texture("right");
		menu.car1 = Car("Car1", "red");
		menu.car2 = Car("Car2", "blue", "glass");
		menu.car3 = Car("Car3", "green");
		PlayerLoop.Frame();
	}

	static void TapOn(string what)
	{
		Rect r = PlayerLoop.screen.First(d => d.what == what).rect;
		PlayerLoop.Tap(r.x + r.width / 2, r.y + r.height / 2);
		PlayerLoop.Frame();
	}

	static float Bar() { return PlayerLoop.screen.First(d => d.what == "bar").rect.width; }

	[Fact]
	public void ArrowsSlideThePlatformFromCarToCar()
	{
		PlayerPrefs.SetInt("Car id", 1);
		Open(false);
		Assert.Equal(-9, menu.platformObject.transform.position.x);
		Assert.Equal(50, Bar(), 3);
		Assert.Equal(new[] { "locked" }, Materials(menu.car2).Distinct());
		Assert.Equal(new[] { "red", "red trim" }, Materials(menu.car1));
		Assert.Contains("left", Drawn());
		Assert.DoesNotContain("select", Drawn());

		TapOn("right");
		Assert.Equal(2, PlayerPrefs.GetInt("Car id", 0));
		TapOn("left");
		Assert.Equal(2, PlayerPrefs.GetInt("Car id", 0));
		PlayerLoop.Frame(10);
		Assert.InRange(menu.platformObject.transform.position.x, -17, -10);
		PlayerLoop.Frame(20);
		Assert.Equal(-18, menu.platformObject.transform.position.x, 3);
		Assert.Equal(100, Bar(), 3);
		Assert.DoesNotContain("right", Drawn());
	}

	[Theory]
	[InlineData("4x4", 1)]
	[InlineData("4x4Taxi", 2)]
	public void HomeButtonClicksAndLoadsTheMainMenu(string game, int scene)
	{
		GameSettings.GAME_NAME = game;
		Open(false);
		Assert.DoesNotContain("left", Drawn());
		Assert.Contains("Sound: click", Log(() => TapOn("home")));
		Assert.Equal(scene, Application.loadedLevel);
		Assert.False(menu);
	}

	[Fact]
	public void DiamondsUnlockACarForGood()
	{
		PlayerPrefs.SetInt("diamonds", 30);
		PlayerPrefs.SetInt("Car id", 1);
		Open(true);
		Rect count = PlayerLoop.screen.First(d => d.what == "30").rect;
		Rect price = PlayerLoop.screen.First(d => d.what == "25").rect;
		Assert.Equal(1920 - 42, count.x + count.width, 3);
		Assert.Equal(540, price.y + price.height / 2, 3);
		Assert.InRange(price.x, 860, 960);

		TapOn("unlock");
		Assert.Equal(5, PlayerPrefs.GetInt("diamonds", 0));
		Assert.Equal(new[] { "blue", "blue trim", "glass", "glass trim" }, Materials(menu.car2));
		Open(true);
		Assert.Equal(new[] { "blue", "blue trim", "glass", "glass trim" }, Materials(menu.car2));
		Assert.Contains("select", Drawn());
		TapOn("right");
		PlayerLoop.Frame(30);
		Assert.Contains("50", Drawn());
		Assert.DoesNotContain("unlock", Drawn());
		Assert.DoesNotContain("select", Drawn());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AVideoUnlocksACarWhenOneIsAvailable(bool video)
	{
		PlayerPrefs.SetInt("Car id", 1);
		Open(false, video);
		TapOn("unlock");
		PlayerLoop.Frame(30);
		Assert.Equal(video, Drawn().Contains("select"));
		Assert.Equal(video, Materials(menu.car2)[0] == "blue");
		Assert.Equal(video, PlayerPrefsX.GetBoolArray("cars", false, 50)[3]);
	}

	[Theory]
	[InlineData("4x4", false)]
	[InlineData("4x4Taxi", true)]
	public void SelectLoadsTheLevelAfterATenthOfASecond(string game, bool ad)
	{
		GameSettings.GAME_NAME = game;
		GameSettings.SELECTED_LEVEL_ID = 4;
		Application.loadedLevel = 0;
		Open(false);
		Assert.Contains("Selected car0", Log(() => TapOn("select")));
		PlayerLoop.Frame(4);
		Assert.Equal(0, Application.loadedLevel);
		string log = Log(() => PlayerLoop.Frame());
		Assert.Contains("Sound: click", log);
		Assert.Equal(ad, log.Contains("Ad shown"));
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(4, GameSettings.SELECTED_LEVEL_ID);
	}

	[Fact]
	public void TheFirstAdObjectConfiguresAdsAndOutlivesSceneLoads()
	{
		adColony first = new GameObject("Ads").AddComponent<adColony>();
		PlayerLoop.Frame();
		adColony second = new GameObject("Ads").AddComponent<adColony>();
		PlayerLoop.Frame();
		Assert.False(second.gameObject);
		Assert.NotNull(AdColony.OnVideoFinished);
		Assert.True(AdColony.IsVideoAvailable(adColony.zoneID));
		Application.LoadLevel(1);
		Assert.True(first.gameObject);
		Assert.DoesNotContain("Video shown", Log(() => Assert.False(adColony.PlayAVideo("none"))));
	}
}
