/*
 * Drives barrel_substanceControl through the example's scene, whose first frame SceneTest runs in
 * its constructor, so Start has already run. Tests call the UI methods directly, or by name
 * through reflection as the sliders and colour buttons do. They then check the parameters written
 * on both ProceduralMaterial designs and which panels are shown. Game time is shared and never
 * reset, so timing is only checked relative to a rebuild, which lasts half a second.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BarrelTests : SceneTest
{
	barrel_substanceControl Barrel => scene.barrel;
	ProceduralMaterial[] Designs => scene.barrel.designOptions;
	bool Loading => scene.barrel.loadingPanel.activeSelf;

	static bool[] Shown (GameObject[] objects) => objects.Select (o => o.activeSelf).ToArray ();

	// Lets every rebuild finish and the polling hide the loading panel.
	void Settle ()
	{
		// Ten frames of 0.1 s make a full second, twice a rebuild's half second, so this fails
		// only if the polling leaves the panel up.
		Frames (10);
		Assert.False (Loading);
	}

	void AssertOnBoth (string parameter, float value)
	{
		Assert.Equal (value, Designs[0].GetProceduralFloat (parameter));
		Assert.Equal (value, Designs[1].GetProceduralFloat (parameter));
	}

	[Fact]
	public void StartTurnsOnWearCachesTheRendererAndRebuilds ()
	{
		Assert.True (Designs[0].GetProceduralBoolean ("UseWoodWeathering"));
		Assert.True (Designs[0].GetProceduralBoolean ("UseMetalWear"));
		Assert.Same (Barrel.mainObjects[0].GetComponent<Renderer> (), Barrel.rend);
		Assert.Same (Designs[0], Barrel.substance);
		// Start's rebuild, half a second long, is still running just after the constructor's
		// single 0.1 s frame.
		Assert.True (Designs[0].isProcessing && Designs[1].isProcessing && Loading);
	}

	[Fact]
	public void TheLoadingPanelStaysUntilBothDesignsHaveRebuilt ()
	{
		Settle ();
		Assert.False (Barrel.IsInvoking ("CheckLoading"));
		Barrel.WeatheringDust (0.5f);
		Assert.True (Loading && Barrel.IsInvoking ("CheckLoading"));
		Settle ();
		// Only design 1 still processing keeps the panel up.
		Designs[1].RebuildTextures ();
		// Shows the panel by hand so that this CheckLoading call alone decides whether it hides.
		Barrel.loadingPanel.SetActive (true);
		Barrel.CheckLoading ();
		Assert.True (Loading);
		// Six frames are 0.6 s, past design 1's 0.5 s rebuild, so the next check finds neither
		// design processing.
		Frames (6);
		Barrel.CheckLoading ();
		Assert.False (Loading);
	}

	[Fact]
	public void UpdateShowsThePanelWhenTheUsedDesignProcessesUnseen ()
	{
		Settle ();
		// The rebuild is started outside the script, and one frame of Update is expected to notice
		// it on the used design and start polling.
		Designs[0].RebuildTextures ();
		Frames (1);
		Assert.True (Loading && Barrel.IsInvoking ("CheckLoading"));
		Settle ();
	}

	[Fact]
	public void SubPanelsShowOneAtATimeOrNone ()
	{
		Barrel.LoadSubPanel (1);
		Barrel.LoadSubPanel (2);
		// Sub-panel numbers index the three subPanels from zero, and loading 2 after 1 leaves only
		// the last one shown.
		Assert.Equal (new[] { false, false, true }, Shown (Barrel.subPanels));
		Barrel.CloseSubPanels ();
		Assert.Equal (new[] { false, false, false }, Shown (Barrel.subPanels));
	}

	[Fact]
	public void SetDesignShowsItsPanelAndPutsItOnTheMainObjects ()
	{
		Settle ();
		Barrel.SetDesign (1);
		Assert.Equal (1, Barrel.usedDesign);
		Assert.Equal (new[] { false, true }, Shown (Barrel.panels));
		Assert.All (Barrel.mainObjects, o => Assert.Same (Designs[1], o.GetComponent<Renderer> ().sharedMaterial));
		Assert.True (Loading);
		// The two calls toggle MainSwitchDesign: the first gives false on both designs, and the
		// second makes design 0 true again.
		Barrel.SwitchDesign ();
		Assert.False (Designs[0].GetProceduralBoolean ("MainSwitchDesign"));
		Assert.False (Designs[1].GetProceduralBoolean ("MainSwitchDesign"));
		Barrel.SwitchDesign ();
		Assert.True (Designs[0].GetProceduralBoolean ("MainSwitchDesign"));
	}

	// Steps the wood arrows and checks the number and slats rule that design 1 gets.
	void AssertWood (System.Action step, int number, bool slats)
	{
		step ();
		Assert.Equal (number, Barrel.woodNumber);
		Assert.Equal (number, Designs[1].GetProceduralFloat ("WoodMaterialNumber"));
		Assert.Equal (slats, Designs[1].GetProceduralBoolean ("WoodUseSlats"));
	}

	[Fact]
	public void WoodArrowsWrapAndUseSlatsFrom2To10 ()
	{
		AssertWood (Barrel.NextWood, 2, true);
		AssertWood (Barrel.PrevWood, 1, false);
		AssertWood (Barrel.PrevWood, 18, false);
		AssertWood (Barrel.NextWood, 1, false);
		// Traced: 1 to 2 turns slats on, and back to 1 turns them off. Back from 1 wraps to 18,
		// and on from 18 wraps to 1. Eight steps reach 9, then 10 keeps slats and 11 drops them.
		for (int i = 0; i < 8; i++) Barrel.NextWood ();
		AssertWood (Barrel.NextWood, 10, true);
		AssertWood (Barrel.NextWood, 11, false);
		AssertWood (Barrel.PrevWood, 10, true);
	}

	[Fact]
	public void MetalArrowsWrapWithin1To8 ()
	{
		// Next from 1 gives 2, two steps back pass 1 and wrap to 8, and next from 8 wraps to 1.
		Barrel.NextMetal ();
		Assert.Equal (2, Designs[1].GetProceduralFloat ("MetalMaterialNumber"));
		Barrel.PrevMetal ();
		Barrel.PrevMetal ();
		Assert.Equal (8, Designs[1].GetProceduralFloat ("MetalMaterialNumber"));
		Barrel.NextMetal ();
		Assert.Equal (1, Barrel.metalNumber);
	}

	[Fact]
	public void LoadWoodAndLoadMetalSetBothDesigns ()
	{
		var output = new StringWriter ();
		TextWriter console = System.Console.Out;
		// LoadWood reports itself through print, which writes to Console, so the output is
		// captured here and carriage returns are dropped to match Windows newlines.
		System.Console.SetOut (output);
		Barrel.LoadWood (2);
		Assert.False (Designs[0].GetProceduralBoolean ("WoodRotate"));
		Barrel.LoadWood (7);
		System.Console.SetOut (console);
		Assert.Equal ("LoadWood(2)\nLoadWood(7)\n", output.ToString ().Replace ("\r", ""));
		AssertOnBoth ("WoodMaterialNumber", 7);
		Assert.True (Designs[0].GetProceduralBoolean ("WoodRotate") && Designs[1].GetProceduralBoolean ("WoodRotate"));
		Barrel.LoadMetal (3);
		AssertOnBoth ("MetalMaterialNumber", 3);
	}

	// Fires each slider as its UI event does, by method name, and checks its parameter on both designs.
	[Theory]
	[InlineData ("Weathering", "WoodWeathering", "Dust Dirtiness EdgeWearing VarnishPeeling Age Desaturation Brightness")]
	[InlineData ("MetalWear", "MetalWear", "Dust Dirtiness EdgeWearing Rust")]
	[InlineData ("GroundDirt", "GroundDirt", "Height Level Contrast Roughness")]
	[InlineData ("CeilingDirt", "CeilingDirt", "Height Level Contrast Roughness")]
	[InlineData ("Dirt", "Dirt", "GrungeAmount Level Contrast Roughness")]
	public void SlidersSetTheirParameterOnBothDesigns (string method, string parameter, string names)
	{
		string[] slider = names.Split (' ');
		for (int i = 0; i < slider.Length; i++) {
			Settle ();
			// Slider i is called by method name plus its label with value i + 0.5, so the third
			// Weathering slider calls WeatheringEdgeWearing(2.5) and expects
			// WoodWeatheringEdgeWearing to be 2.5 on both designs.
			typeof(barrel_substanceControl).GetMethod (method + slider[i]).Invoke (Barrel, new object[] { i + 0.5f });
			AssertOnBoth (parameter + slider[i], i + 0.5f);
			Assert.True (Loading);
		}
	}

	[Theory]
	[InlineData ("groundDirtColor", "GroundDirtColor")]
	[InlineData ("ceilingDirtColor", "CeilingDirtColor")]
	[InlineData ("dirtColor", "DirtColor")]
	public void ColorsComeFromTheFourTextFields (string fields, string method)
	{
		var texts = (GameObject[])typeof(barrel_substanceControl).GetField (fields).GetValue (Barrel);
		string[] typed = { "128", "0", "255", "51" };
		for (int i = 0; i < 4; i++) texts[i].GetComponent<Text> ().text = typed[i];
		typeof(barrel_substanceControl).GetMethod (method).Invoke (Barrel, null);
		foreach (ProceduralMaterial design in Designs) {
			Color color = design.GetProceduralColor (method);
			// The expected channels are the typed values over 255, so 128 gives about 0.502 and 51
			// gives 0.2, within 0.001. The colour parameter shares the method's name.
			Assert.Equal (new[] { 0.502f, 0f, 1f, 0.2f }, new[] { color.r, color.g, color.b, color.a }, (a, b) => System.Math.Abs (a - b) < 0.001f);
		}
	}
}
