/*
 * Holds the color themes and applies the current one across the scene. ChangeTheme picks a theme
 * id and tells other scripts to recolor. It then sets the ground, checkpoint, ramp and ice
 * materials and has ShopManager reapply the selected egg and car colors. Other scripts read
 * themeId and themes, such as the shop camera background.
 */
using UnityEngine;

public class ThemeManager : MonoBehaviour {
    /// <summary>
    /// One inspector-edited set of colors per theme, indexed by themeId.
    /// </summary>
    [System.Serializable]
    public class Theme {
        public string themeName;

        public Color gameCameraBackgroundColor;
        public Color scoreTextColor;

		public Color hudCoinTotalColor = new Color(1f, 0.8039216f, 0f, 1f);

        public Color groundGradientTopColor = new Color(255 / 255f, 147 / 255f, 10 / 255f, 1f);
		public Color groundGradientBottomColor = new Color(245 / 255f, 1f, 60 / 255f, 1f);

        public Color buttonColor = new Color(11 / 255f, 175 / 255f, 255 / 255f, 1f);

        public Color carSmokeColor = new Color(245 / 255f, 1f, 60 / 255f, 1f);

        public Color checkpointColor = new Color(31 / 255f, 156 / 255f, 1f, 1f);
        public Color checkpointFlagColor = new Color(31 / 255f, 156 / 255f, 1f, 1f);

        public Color rampColor = new Color(222/255f, 86 / 255f, 208 / 255f, 1f);
        public Color iceColor = new Color(106 / 255f, 224 / 255f, 1f, 1f);

		public Color screenShotTextColor = new Color(28/255f, 28 / 255f, 28 / 255f, 1f);

        public Color bonusLetterOnTextColor = new Color(234 / 255f, 95 / 255f, 235 / 255f, 1f);
        public Color bonusLetterOffTextColor = new Color(234 / 255f, 143 / 255f, 235 / 255f, 80 / 255f);
    }

    public static ThemeManager Instance;

	public bool isFirstStart;

	public bool isDebug;

	public int themeId = 0;

	public Theme[] themes;

	public Material groundGradientMat;

	public Material eggMat;
	public Material eggB1Mat;
	public Material eggB2Mat;

	public Material carBodyMat;
	public Material carContainerMat;
	public Material carBottomBorderMat;
	public Material carLightMat;
	public Material carWheelOuterMat;
	public Material carDecalMat;

	public Material checkpointMat;
    public Material checkpointFlagMat;

    public Material rampMat;

    public Material iceMat;

	public ParticleSystem carFXSmoke;

	/// <summary>
	/// Outside debug mode the id starts at 1; in debug mode the inspector value is kept.
	/// isFirstStart makes the first ChangeTheme use theme 0.
	/// </summary>
	void Awake() {
		Instance = this;

		isFirstStart = true;

		if (!isDebug) {
			themeId = 1;
		}
	}

	void OnDestroy() {
        Instance = null;
	}

	/// <summary>
	/// Outside debug mode with more than one theme, the id becomes 0 or 1 with roughly even odds,
	/// but the first call forces 0; with a single theme it is 0. Only ids 0 and 1 are chosen here.
	/// Debug mode leaves the id unchanged.
	/// </summary>
	public void ChangeTheme() {
		if (!isDebug) {
			if (themes.Length > 1) {
				if (Random.Range(0f, 1f) > 0.5f) {
					themeId = 0;
				}
				else {
					themeId = 1;
				}

				if (isFirstStart) {
					isFirstStart = false;
					themeId = 0;
				}
			}
			else {
				themeId = 0;
			}
		}

		carFXSmoke.startColor = themes[themeId].carSmokeColor;

		// Update scripts to change theme
		MenuLogic.Instance.OnThemeChange();

		GameCamera.Instance.OnThemeChange();
        ForegroundCycle.Instance.OnThemeChange();
        BackgroundCycle.Instance.OnThemeChange();
        ForegroundCycle.Instance.OnThemeChange();

		FXCollectCoin.Instance.OnThemeChange();

		MessageHowTo.Instance.OnThemeChange();

		// update materials
		groundGradientMat.SetColor("_GradientTopColor", themes[themeId].groundGradientTopColor);
        groundGradientMat.SetColor("_GradientBottomColor", themes[themeId].groundGradientBottomColor);

		// These materials take their tint through the _Color property, so each one's shader must
		// expose it.
		checkpointMat.SetColor("_Color", themes[themeId].checkpointColor);
        checkpointFlagMat.SetColor("_Color", themes[themeId].checkpointFlagColor);

        rampMat.SetColor("_Color", themes[themeId].rampColor);
        iceMat.SetColor("_Color", themes[themeId].iceColor);


		// The shared car and egg materials are reapplied from the shop's current selection, so
		// ShopManager.Instance must already exist when the theme changes.
		ShopManager.Instance.UpdateEggColor();
		ShopManager.Instance.UpdateCarColors();

		MenuLogic.Instance.wordBonus.ChangeColors(themes[themeId].bonusLetterOnTextColor, themes[themeId].bonusLetterOffTextColor);
	}
}
