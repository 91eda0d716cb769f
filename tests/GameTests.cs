// The game's jobs, played through the example host as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Each test gets a new instance, so output is captured afresh and Host.Build resets the shared
	/// static scene before the test runs.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(output);
		Host.Build();
	}

	string Printed => output.ToString().Replace("\r", "");
	static void Run(params string[] lines) => Array.ForEach(lines, Host.Run);
	/// <summary>
	/// A press at the start point, a held move and a release: three frames, with screen points
	/// divided by 100 into world units.
	/// </summary>
	static void Drag(int x0, int y0, int x1, int y1) => Run($"mouse {x0} {y0} 1", $"mouse {x1} {y1} 1", $"mouse {x1} {y1} 0");
	static void PanelChange(int times) => Run(Enumerable.Repeat("send Scene6 PanelChange", times).ToArray());
	static GameObject Find(string name) => Engine.Find(name);
	static string Position(string name) => Find(name).transform.position.ToString();
	static string Scale(string name) => Find(name).transform.localScale.ToString();
	static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite?.name;
	static string[] Lit(string button, int count) => Enumerable.Range(1, count).Select(i => button + i)
		.Where(b => Find(b).GetComponent<UnityEngine.UI.Image>().enabled).ToArray();

	[Fact]
	public void PartsSnapToTheirPlacesCountOnceAndOpenTheColourPanel()
	{
		// Part1 at world (1, 1) is picked and dropped at (3, 9), about 5.4 units from its place
		// (1, 4), so it stays there.
		Drag(100, 100, 300, 900);
		Assert.Equal("(3.00, 9.00, 0.00)", Position("Part1"));
		// Dropped at (1.2, 4.2), about 0.28 from its place, Part1 snaps to (1, 4) and counts; the
		// next drag no longer moves the placed part, so the count stays 1.
		Drag(300, 900, 120, 420);
		Drag(100, 400, 130, 430);
		Assert.Equal("(1.00, 4.00, 0.00)", Position("Part1"));
		Assert.Equal(1, GameManager.Instance.CakePartsCount);
		// Parts 2 to 13 go straight onto their places, bringing the count to 13.
		for (int i = 2; i <= 13; i++) Drag(i * 100, 100, i * 100, 400);
		Run("wait 1.5");
		// After 1.5 s GridM and indicator have reached these positions, but the colour panel only
		// opens within the next 0.6 s.
		Assert.Equal("(13.00, 0.63, 0.00) (3.96, -2.00, 0.00)", Position("GridM") + " " + Position("indicator"));
		Assert.False(Find("ColorPanel").activeSelf);
		Run("wait 0.6");
		Assert.True(Find("ColorPanel").activeSelf);
	}

	[Fact]
	public void ColouringPaintsAClickedPartWithThePickedColour()
	{
		for (int i = 1; i <= 13; i++) Drag(i * 100, 100, i * 100, 400);
		Run("wait 2.1");
		// A click before any colour is picked leaves the part without a sprite.
		Drag(100, 400, 100, 400);
		Assert.Null(Sprite("Part1"));
		Run("send Scene6 ColorSelect 2");
		Assert.Equal(new[] { "ColorBtn2" }, Lit("ColorBtn", 3));
		// Part1 (RBC), Part3 (PBC) and Part4 (PSC) are clicked; colour 2 gives them RBC2, TBC2 and
		// TSC2.
		foreach (int x in new[] { 100, 300, 400 }) Drag(x, 400, x, 400);
		Assert.Equal(new[] { "RBC2", "TBC2", "TSC2" }, new[] { "Part1", "Part3", "Part4" }.Select(Sprite));
	}

	[Fact]
	public void PanelChangesStripThePartsAddTextureCollidersAndEndTheGame()
	{
		PanelChange(2);
		Assert.True(Find("TowerPanel").activeSelf);
		// By the tower panel the parts keep only Transform and SpriteRenderer, so with no collider
		// a click no longer reaches them.
		Assert.Equal(new[] { "Transform", "SpriteRenderer" }, Find("Part1").GetComponents<Component>().Select(c => c.GetType().Name));
		PanelChange(2);
		Assert.Equal("(0.52, 1.78, 2.32)", Find("Texture1").GetComponent<BoxCollider>().size.ToString());
		PanelChange(2);
		Run("wait 1.9");
		Assert.Equal("(0.00, 0.00, 0.00)", Position("Replay"));
		Run("wait 1.2");
		Assert.Equal(new[] { "(3.80, 1.97, 0.00)", "(3.80, 0.61, 0.00)", "(3.80, -0.74, 0.00)" }, new[] { "Home", "Rate", "Replay" }.Select(Position));
		Assert.Contains("PlayOneShot FinalSound 0.5\nShowUnityAd", Printed);
	}

	[Fact]
	public void TowerShapesPopUpOnEveryTower()
	{
		Run("send Scene6 TowerSelect 9", "wait 1");
		Assert.Equal("(1.00, 1.00, 1.00)", Scale("Tower2"));
		Run("send Scene6 TowerSelect 3", "wait 1");
		Assert.Equal("(0.50, 0.50, 0.50) TowerShape3", Scale("Tower1") + " " + Sprite("Tower2"));
		Assert.Equal(new[] { "TowerBtn3" }, Lit("TowerBtn", 9));
	}

	[Fact]
	public void WindowsGrowToHalfSizeButTheLast()
	{
		Run("send Scene6 WindowSelect 2", "wait 1");
		// Window20 grows to half size, while Window21, the last, reaches full size and shows
		// WindowShape2.
		Assert.Equal("(0.50, 0.50, 0.50) (1.00, 1.00, 1.00) WindowShape2", Scale("Window20") + " " + Scale("Window21") + " " + Sprite("Window21"));
	}

	[Fact]
	public void DoorTakesTheChosenShape()
	{
		Run("send Scene6 DoorSelect 3", "wait 1");
		Assert.Equal("(1.00, 1.00, 1.00) DoorShape3", Scale("Door") + " " + Sprite("Door"));
		Assert.Equal(new[] { "DoorBtn3" }, Lit("DoorBtn", 3));
	}

	[Fact]
	public void TexturingPaintsAClickedPieceWithThePickedTexture()
	{
		// Five changes reach texturing; Texture1 at world (2, 7) lies under screen (200, 700).
		PanelChange(5);
		Drag(200, 700, 200, 700);
		Assert.Null(Sprite("Texture1"));
		Run("send Scene6 TextureSelection 2");
		Drag(200, 700, 200, 700);
		Assert.Equal("TRBC2 RGBA(1.000, 1.000, 1.000, 1.000)", Sprite("Texture1") + " " + Find("Texture1").GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void EndButtonsLoadScenesAndOpenTheRateAddress()
	{
		Run("send Scene6 HomeB", "send Scene6 ReplayB", "send Scene6 RateB");
		Assert.Equal("PlayOneShot Click1 1\nLoadScene 0\nPlayOneShot Click1 1\nLoadScene 1\nPlayOneShot Click1 1\nOpenURL \n", Printed);
	}

	[Fact]
	public void ADroppedItemFollowsThePointerFallsAndIsGone()
	{
		// PointDown on the Topping plays a click and makes a clone of Sprinkle, which follows the
		// held pointer to world (5, 6).
		Run("mouse 300 200 1", "send Topping PointDown", "mouse 500 600 1");
		Assert.Contains("PlayOneShot Click5 1", Printed);
		Assert.Equal("(5.00, 6.00, 0.00)", Position("Sprinkle(Clone)"));
		// Released, the clone falls under the engine's gravity and is gone 2.1 s later.
		Run("mouse 500 600 0", "wait 1");
		Assert.True(Find("Sprinkle(Clone)").transform.position.y < 6f);
		Run("wait 1.1");
		Assert.Null(Find("Sprinkle(Clone)"));
	}

	[Fact]
	public void MixingEndsOnlyOnTheLastAnimationEvent()
	{
		// The mixer follows a drag from (16, 4) to (17, 5); animation event 0 ends nothing.
		Drag(1600, 400, 1700, 500);
		Run("send Mixer AnimatedComplete 0");
		Assert.Equal("(17.00, 5.00, 0.00)", Position("Mixer"));
		Assert.DoesNotContain("LoadScene", Printed);
		// Event 1 loads scene 2, and after it the mixer no longer follows drags.
		Run("send Mixer AnimatedComplete 1");
		Drag(1700, 500, 1800, 600);
		Assert.Equal("(17.00, 5.00, 0.00)", Position("Mixer"));
		Assert.Contains("LoadScene 2", Printed);
	}

	[Fact]
	public void StartHidesTheColourPanelAndPlaysTheMusic()
	{
		Run("mouse 0 0 0");
		Assert.False(Find("ColorPanel").activeSelf);
		Assert.Equal("Play CastleCake2\n", Printed);
	}
}
