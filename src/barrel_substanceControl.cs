/*
 * Drives two procedural (Substance) materials from UI controls, pushing each slider, button or
 * colour field value to the materials' named inputs and then regenerating their textures. Most
 * setters write the same input to both materials, so either design shows the current settings when
 * selected; the wood and metal stepping methods write only to the second material. Every change
 * ends in RebuildTextures, which shows a loading panel and starts a repeating CheckLoading poll
 * that hides the panel once neither material is still processing. Update re-shows the panel if the
 * selected design starts processing while the panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class barrel_substanceControl : MonoBehaviour
{
	/// <summary>
	/// Exactly two entries are expected: indices 0 and 1 are addressed directly throughout, and
	/// usedDesign indexes into this array.
	/// </summary>
	public ProceduralMaterial[] designOptions;
	public GameObject[] mainObjects;
	/// <summary>
	/// Index of the material currently shown; Update watches this one for processing, and SetDesign
	/// changes it.
	/// </summary>
	public int usedDesign;
	public GameObject[] subPanels;
	public GameObject @object;
	public Renderer rend;
	public ProceduralMaterial substance;
	public GameObject loadingPanel;
	/// <summary>
	/// Each of the three colour arrays holds four objects with a Text component, read in order as
	/// red, green, blue and alpha on a 0 to 255 scale.
	/// </summary>
	public GameObject[] groundDirtColor;
	public GameObject[] ceilingDirtColor;
	public GameObject[] dirtColor;
	/// <summary>
	/// Upper bounds for the wood and metal stepping cycles; the current numbers run from 1 up to
	/// these counts and wrap around.
	/// </summary>
	public int woodCount;
	public int metalCount;
	public int woodNumber;
	public int metalNumber;
	/// <summary>
	/// Wood numbers from 2 up to this value turn slats on; 1 and anything above it turn them off.
	/// </summary>
	public int losePlanks;
	public bool switchDesign;
	public GameObject[] panels;

	/// <summary>
	/// These defaults are only starting values; values serialized on the component in the scene
	/// replace them.
	/// </summary>
	public barrel_substanceControl ()
	{
		this.woodCount = 18;
		this.metalCount = 8;
		this.woodNumber = 1;
		this.metalNumber = 1;
		this.losePlanks = 10;
		this.switchDesign = true;
	}

	public virtual void Start ()
	{
		// The two weathering toggles are switched on for the first material only.
		this.designOptions[0].SetProceduralBoolean ("UseWoodWeathering", true);
		this.designOptions[0].SetProceduralBoolean ("UseMetalWear", true);
		this.loadingPanel.SetActive (true);
		// The IsInvoking guard keeps a second repeating poll from stacking on one already running;
		// this first poll runs every 0.2 seconds, later ones every 0.1 seconds.
		if (!IsInvoking ("CheckLoading")) InvokeRepeating ("CheckLoading", 0, 0.2f);
		this.ResetRenderer ();
		this.ResetAll ();
	}

	public virtual void ResetRenderer ()
	{
		// The `as` cast leaves substance null when the shared material is not a
		// ProceduralMaterial, rather than throwing.
		this.rend = this.@object.GetComponent<Renderer> ();
		this.substance = this.rend.sharedMaterial as ProceduralMaterial;
	}

	public virtual void  ResetAll ()
	{
		this.RebuildTextures ();
	}

	/// <summary>
	/// Hides every sub-panel before showing the requested one, so at most one stays visible;
	/// panelNumber must be a valid index into subPanels.
	/// </summary>
	public virtual void  LoadSubPanel (int panelNumber)
	{
		int i;
		for (i = 0; i < this.subPanels.Length; i++) {
			this.subPanels[i].SetActive (false);
		}
		this.subPanels[panelNumber].SetActive (true);
	}

	public virtual void  CloseSubPanels ()
	{
		int i;
		for (i = 0; i < this.subPanels.Length; i++) {
			this.subPanels[i].SetActive (false);
		}
	}

	/// <summary>
	/// Runs as the repeating poll; it stops itself only when both materials have finished, so the
	/// loading panel stays up while either is still generating.
	/// </summary>
	public virtual void CheckLoading ()
	{
		if (!this.designOptions[0].isProcessing && !this.designOptions[1].isProcessing) {
			this.loadingPanel.SetActive (false);
			CancelInvoke ("CheckLoading");
		}
	}

	/// <summary>
	/// Flips the shared switch and pushes the same value to both materials so they stay in step.
	/// </summary>
	public virtual void SwitchDesign()
	{
		this.switchDesign = !this.switchDesign;
		this.designOptions[0].SetProceduralBoolean("MainSwitchDesign", this.switchDesign);
		this.designOptions[1].SetProceduralBoolean("MainSwitchDesign", this.switchDesign);
		this.RebuildTextures();
	}

	/// <summary>
	/// Steps forward through wood numbers with wraparound: at woodCount 18, 18 becomes 19, which
	/// exceeds the count and resets to 1.
	/// </summary>
	public virtual void NextWood()
	{
		woodNumber++;
		if(woodNumber > woodCount)
		{
			woodNumber = 1;
		}
		// With losePlanks 10, numbers 2 to 10 enable slats, while 1 and 11 to 18 disable them; for
		// example, 10 gives true and 11 gives false.
		if(woodNumber >= losePlanks + 1 || woodNumber <= 1)
		{
			this.designOptions[1].SetProceduralBoolean("WoodUseSlats", false);
		}
		else
		{
			this.designOptions[1].SetProceduralBoolean("WoodUseSlats", true);
		}
		this.designOptions[1].SetProceduralFloat("WoodMaterialNumber", woodNumber);
		this.RebuildTextures();
	}

	public virtual void PrevWood()
	{
		// Steps backward with wraparound: 1 becomes 0, which resets to woodCount, so 1 goes to 18
		// and slats end up off.
		woodNumber--;
		if(woodNumber == 0)
		{
			woodNumber = woodCount;
		}
		if(woodNumber >= losePlanks + 1 || woodNumber <= 1)
		{
			this.designOptions[1].SetProceduralBoolean("WoodUseSlats", false);
		}
		else
		{
			this.designOptions[1].SetProceduralBoolean("WoodUseSlats", true);
		}
		this.designOptions[1].SetProceduralFloat("WoodMaterialNumber", woodNumber);
		this.RebuildTextures();
	}

	public virtual void NextMetal()
	{
		// Same forward wrap as wood, over 1 to metalCount (8 by default), with no slat rule.
		metalNumber++;
		if(metalNumber > metalCount)
		{
			metalNumber = 1;
		}
		this.designOptions[1].SetProceduralFloat("MetalMaterialNumber", metalNumber);
		this.RebuildTextures();
	}

	public virtual void PrevMetal()
	{
		metalNumber--;
		if(metalNumber == 0)
		{
			metalNumber = metalCount;
		}
		this.designOptions[1].SetProceduralFloat("MetalMaterialNumber", metalNumber);
		this.RebuildTextures();
	}

	/// <summary>
	/// Both materials are rebuilt on every change, even though only one is shown; the loading panel
	/// is shown at once and the poll hides it again when generation ends.
	/// </summary>
	public virtual void RebuildTextures()
	{
		this.designOptions[0].RebuildTextures();
		this.designOptions[1].RebuildTextures();
		this.loadingPanel.SetActive(true);
		if (!IsInvoking ("CheckLoading")) InvokeRepeating ("CheckLoading", 0, 0.1f);
	}

	public virtual void Update()
	{
		// Catches processing started elsewhere: the panel is re-shown and polling restarted only
		// if the panel was hidden, so this does not restart polling every frame.
		if(this.designOptions[usedDesign].isProcessing)
		{
			if(this.loadingPanel.activeSelf == false)
			{
				this.loadingPanel.SetActive(true);
				if (!IsInvoking ("CheckLoading")) InvokeRepeating ("CheckLoading", 0, 0.1f);
			}
		}
	}

	/// <summary>
	/// Only panels 0 and 1 are hidden before the chosen one is shown, so newDesign should be 0 or
	/// 1.
	/// </summary>
	public virtual void  SetDesign (int newDesign)
	{
		this.usedDesign = newDesign;
		this.panels[0].SetActive(false);
		this.panels[1].SetActive(false);
		this.panels[newDesign].SetActive(true);
		int i;
		for (i = 0; i < mainObjects.Length; i++) {
			// Assigns the chosen material to every main object's renderer, so all of them switch
			// design together.
			this.mainObjects[i].GetComponent<Renderer>().material = this.designOptions[newDesign];
		}
		this.RebuildTextures();
	}

	public virtual void  LoadWood (int newMaterial)
	{
		print("LoadWood(" + newMaterial + ")");
		this.designOptions[0].SetProceduralFloat("WoodMaterialNumber", newMaterial);
		this.designOptions[1].SetProceduralFloat("WoodMaterialNumber", newMaterial);
		// Material number 2 is the single case that turns WoodRotate off; every other number turns
		// it on.
		if(newMaterial == 2)
		{
			this.designOptions[0].SetProceduralBoolean("WoodRotate", false);
			this.designOptions[1].SetProceduralBoolean("WoodRotate", false);
		}
		else
		{
			this.designOptions[0].SetProceduralBoolean("WoodRotate", true);
			this.designOptions[1].SetProceduralBoolean("WoodRotate", true);
		}
		this.RebuildTextures();
	}

	public virtual void  LoadMetal (int newMaterial)
	{
		this.designOptions[0].SetProceduralFloat("MetalMaterialNumber", newMaterial);
		this.designOptions[1].SetProceduralFloat("MetalMaterialNumber", newMaterial);
		this.RebuildTextures();
	}

	/// <summary>
	/// This and each following float setter writes one named input with the same value on both
	/// materials and then triggers a rebuild.
	/// </summary>
	public virtual void  WeatheringDust (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("WoodWeatheringDust", newValue);
		this.designOptions[1].SetProceduralFloat("WoodWeatheringDust", newValue);
		this.RebuildTextures();
	}

	public virtual void  WeatheringDirtiness (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("WoodWeatheringDirtiness", newValue);
		this.designOptions[1].SetProceduralFloat("WoodWeatheringDirtiness", newValue);
		this.RebuildTextures();
	}

	public virtual void  WeatheringEdgeWearing (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("WoodWeatheringEdgeWearing", newValue);
		this.designOptions[1].SetProceduralFloat("WoodWeatheringEdgeWearing", newValue);
		this.RebuildTextures();
	}

	public virtual void  WeatheringVarnishPeeling (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("WoodWeatheringVarnishPeeling", newValue);
		this.designOptions[1].SetProceduralFloat("WoodWeatheringVarnishPeeling", newValue);
		this.RebuildTextures();
	}

	public virtual void  WeatheringAge (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("WoodWeatheringAge", newValue);
		this.designOptions[1].SetProceduralFloat("WoodWeatheringAge", newValue);
		this.RebuildTextures();
	}

	public virtual void  WeatheringDesaturation (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("WoodWeatheringDesaturation", newValue);
		this.designOptions[1].SetProceduralFloat("WoodWeatheringDesaturation", newValue);
		this.RebuildTextures();
	}

	public virtual void  WeatheringBrightness (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("WoodWeatheringBrightness", newValue);
		this.designOptions[1].SetProceduralFloat("WoodWeatheringBrightness", newValue);
		this.RebuildTextures();
	}

	public virtual void  MetalWearDust (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("MetalWearDust", newValue);
		this.designOptions[1].SetProceduralFloat("MetalWearDust", newValue);
		this.RebuildTextures();
	}

	public virtual void  MetalWearDirtiness (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("MetalWearDirtiness", newValue);
		this.designOptions[1].SetProceduralFloat("MetalWearDirtiness", newValue);
		this.RebuildTextures();
	}

	public virtual void  MetalWearEdgeWearing (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("MetalWearEdgeWearing", newValue);
		this.designOptions[1].SetProceduralFloat("MetalWearEdgeWearing", newValue);
		this.RebuildTextures();
	}

	public virtual void  MetalWearRust (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("MetalWearRust", newValue);
		this.designOptions[1].SetProceduralFloat("MetalWearRust", newValue);
		this.RebuildTextures();
	}

	/// <summary>
	/// Ground dirt settings follow the same pattern as the weathering and metal wear setters above.
	/// </summary>
	public virtual void  GroundDirtHeight (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("GroundDirtHeight", newValue);
		this.designOptions[1].SetProceduralFloat("GroundDirtHeight", newValue);
		this.RebuildTextures();
	}

	public virtual void  GroundDirtLevel (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("GroundDirtLevel", newValue);
		this.designOptions[1].SetProceduralFloat("GroundDirtLevel", newValue);
		this.RebuildTextures();
	}

	public virtual void  GroundDirtContrast (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("GroundDirtContrast", newValue);
		this.designOptions[1].SetProceduralFloat("GroundDirtContrast", newValue);
		this.RebuildTextures();
	}

	public virtual void  GroundDirtRoughness (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("GroundDirtRoughness", newValue);
		this.designOptions[1].SetProceduralFloat("GroundDirtRoughness", newValue);
		this.RebuildTextures();
	}

	public virtual void  GroundDirtColor ()
	{
		// Each text value is parsed and divided by 255 to map the 0 to 255 field range onto
		// Color's 0 to 1 channels; for example, "128" gives about 0.502. The four Text fields are
		// read again for the second material.
		this.designOptions[0].SetProceduralColor("GroundDirtColor", new Color(UnityBuiltins.parseFloat(groundDirtColor[0].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(groundDirtColor[1].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(groundDirtColor[2].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(groundDirtColor[3].GetComponent<Text>().text) / 255));
		this.designOptions[1].SetProceduralColor("GroundDirtColor", new Color(UnityBuiltins.parseFloat(groundDirtColor[0].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(groundDirtColor[1].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(groundDirtColor[2].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(groundDirtColor[3].GetComponent<Text>().text) / 255));
		this.RebuildTextures();
	}

	/// <summary>
	/// Ceiling dirt setters mirror the ground dirt ones, each using its own input name.
	/// </summary>
	public virtual void  CeilingDirtHeight (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("CeilingDirtHeight", newValue);
		this.designOptions[1].SetProceduralFloat("CeilingDirtHeight", newValue);
		this.RebuildTextures();
	}

	public virtual void  CeilingDirtLevel (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("CeilingDirtLevel", newValue);
		this.designOptions[1].SetProceduralFloat("CeilingDirtLevel", newValue);
		this.RebuildTextures();
	}

	public virtual void  CeilingDirtContrast (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("CeilingDirtContrast", newValue);
		this.designOptions[1].SetProceduralFloat("CeilingDirtContrast", newValue);
		this.RebuildTextures();
	}

	public virtual void  CeilingDirtRoughness (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("CeilingDirtRoughness", newValue);
		this.designOptions[1].SetProceduralFloat("CeilingDirtRoughness", newValue);
		this.RebuildTextures();
	}

	public virtual void  CeilingDirtColor ()
	{
		this.designOptions[0].SetProceduralColor("CeilingDirtColor", new Color(UnityBuiltins.parseFloat(ceilingDirtColor[0].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(ceilingDirtColor[1].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(ceilingDirtColor[2].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(ceilingDirtColor[3].GetComponent<Text>().text) / 255));
		this.designOptions[1].SetProceduralColor("CeilingDirtColor", new Color(UnityBuiltins.parseFloat(ceilingDirtColor[0].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(ceilingDirtColor[1].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(ceilingDirtColor[2].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(ceilingDirtColor[3].GetComponent<Text>().text) / 255));
		this.RebuildTextures();
	}

	/// <summary>
	/// General dirt settings follow the same pattern; DirtColor below reads the dirtColor fields in
	/// the same way as the other colour methods.
	/// </summary>
	public virtual void  DirtGrungeAmount (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("DirtGrungeAmount", newValue);
		this.designOptions[1].SetProceduralFloat("DirtGrungeAmount", newValue);
		this.RebuildTextures();
	}

	public virtual void  DirtLevel (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("DirtLevel", newValue);
		this.designOptions[1].SetProceduralFloat("DirtLevel", newValue);
		this.RebuildTextures();
	}

	public virtual void  DirtContrast (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("DirtContrast", newValue);
		this.designOptions[1].SetProceduralFloat("DirtContrast", newValue);
		this.RebuildTextures();
	}

	public virtual void  DirtRoughness (float newValue)
	{
		this.designOptions[0].SetProceduralFloat("DirtRoughness", newValue);
		this.designOptions[1].SetProceduralFloat("DirtRoughness", newValue);
		this.RebuildTextures();
	}

	public virtual void  DirtColor ()
	{
		this.designOptions[0].SetProceduralColor("DirtColor", new Color(UnityBuiltins.parseFloat(dirtColor[0].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(dirtColor[1].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(dirtColor[2].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(dirtColor[3].GetComponent<Text>().text) / 255));
		this.designOptions[1].SetProceduralColor("DirtColor", new Color(UnityBuiltins.parseFloat(dirtColor[0].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(dirtColor[1].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(dirtColor[2].GetComponent<Text>().text) / 255, UnityBuiltins.parseFloat(dirtColor[3].GetComponent<Text>().text) / 255));
		this.RebuildTextures();
	}

	public virtual void Main ()
	{
	}
}
