/*
 * Runs the shop where the player buys and picks egg and car color themes. Show reloads the current
 * level's saved picks and unlocks, sets up the scene, builds the car tiles and polls for a reward
 * video. The tab buttons rebuild the tile list for eggs or cars. A tile tap buys a locked theme if
 * the player can afford it, moves the selection, repaints the shared materials via ThemeManager
 * and saves the choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Heyzap;

public class ShopManager : MonoBehaviour {

    /// <summary>
    /// eggShopColor tints the shop tile; eggColor and eggColor2 are copied onto the egg materials
    /// when the theme is selected.
    /// </summary>
    [System.Serializable]
    public class EggTheme {
        public EGGTYPE type = EGGTYPE.EggA;
        public bool isSelected = false;

        public bool isLocked = true;
        public int price = 200;

        public Color eggColor = new Color(161f/255f, 138f/255f, 17f/255f, 1f); // Color(0.6313726f, 0.5411765f, 0.06666667f, 1f);
        public Color eggColor2 = new Color(161f / 255f, 138f / 255f, 17f / 255f, 1f); // Color(0.6313726f, 0.5411765f, 0.06666667f, 1f);
        public Color eggShopColor = new Color(161f / 255f, 138f / 255f, 17f / 255f, 1f); // Color(0.6313726f, 0.5411765f, 0.06666667f, 1f);
    }

    /// <summary>
    /// Each color is copied onto a matching ThemeManager material by UpdateCarColors; the body and
    /// decal colors also tint the shop tile.
    /// </summary>
    [System.Serializable]
    public class CarTheme {
        public bool isSelected = false;

        public bool hasDecal = false;
        public bool isLocked = true;
        public int price = 200;

        public Color carBodyColor = new Color(0f, 149/255f, 1f, 1f); 
        public Color carContainerColor = new Color(0f, 149 / 255f, 1f, 1f); 
        public Color carBottomBorderColor = new Color(123 / 255f, 204 / 255f, 239 / 255f, 1f); 
        public Color carLightColor = new Color(1f, 223 / 255f, 50 / 255f, 1f); 
        public Color carWheelOuterColor = new Color(57 / 255f, 57 / 255f, 57 / 255f, 1f);

        public Color carDecalColor = new Color(0f, 149 / 255f, 1f, 1f);
    }

    /// <summary>
    /// Level 1 themes use EggA and EggB, level 2 themes use RingA and RingB. A kinds get a
    /// single-color tile and B kinds a two-color one.
    /// </summary>
    public enum EGGTYPE {
        EggA,
        EggB,

        RingA,
        RingB
    }

    public static ShopManager Instance;

	public Animation animationEgg;
	public Animation animationCar;
	
	/// <summary>
	/// True while shopItems holds egg tiles, false while it holds car tiles; the tab buttons use it
	/// to avoid rebuilding the list already shown.
	/// </summary>
	public bool isShowingEggs;

	/// <summary>
	/// Each id indexes both its theme array and shopItems, so selection relies on tile i matching
	/// theme i.
	/// </summary>
	public int currentEggId = 0;
	public int currentCarId = 0;

	public EggTheme[] eggThemes;
	public CarTheme[] carThemes;

	public List<ShopItem> shopItems;

	public Vector3 spawnPosition;
	public GameObject shopItemPrefab;

	public GameObject containerShop;
	public GameObject env1;
	public GameObject env2;
	public Camera shopCamera;

	public GameObject carDecal;

	public GameObject eggA;
	public GameObject eggB;

	/// <summary>
	/// Hiding here makes the shop start closed, with no tiles and no ad polling.
	/// </summary>
	void Awake() {
		Instance = this;
		Hide();
	}

	void Start() {
		LoadPrefs();
	}

	void OnDestroy() {
		Instance = null;
	}

	/// <summary>
	/// Reads the current level's saved selection and unlock flags into the theme arrays; a level id
	/// other than 1 or 2 leaves them as they were. Theme 0 is never read from storage and is forced
	/// unlocked as the free default. Example: on level 1 with EGG_IS_UNLOCKED_3 = 1, egg theme 3 is
	/// unlocked, while a theme with no stored flag reads 0 and is locked.
	/// </summary>
	void LoadPrefs() {
        if (GameMode.Instance.levelId == 2) {
            currentEggId = CryptoPlayerPrefs.GetInt("CURRENT_LEVEL_2_EGG_ID", 0);

            for (int i = 1; i < eggThemes.Length; i++) {
                eggThemes[i].isSelected = false;

                int unlocked = CryptoPlayerPrefs.GetInt("LEVEL_2_EGG_IS_UNLOCKED_" + i, 0);
                if (unlocked == 1) {
                    eggThemes[i].isLocked = false;
                }
                else {
                    eggThemes[i].isLocked = true;
                }
            }

            eggThemes[0].isLocked = false;
            eggThemes[currentEggId].isSelected = true;


            currentCarId = CryptoPlayerPrefs.GetInt("CURRENT_LEVEL_2_CAR_ID", 0);

            for (int i = 1; i < carThemes.Length; i++) {
                carThemes[i].isSelected = false;

                int unlocked = CryptoPlayerPrefs.GetInt("LEVEL_2_CAR_IS_UNLOCKED_" + i, 0);
                if (unlocked == 1) {
                    carThemes[i].isLocked = false;
                }
                else {
                    carThemes[i].isLocked = true;
                }
            }

            carThemes[0].isLocked = false;
            carThemes[currentCarId].isSelected = true;
        }

        else if (GameMode.Instance.levelId == 1) {
            currentEggId = CryptoPlayerPrefs.GetInt("CURRENT_EGG_ID", 0);

            for (int i = 1; i < eggThemes.Length; i++) {
                eggThemes[i].isSelected = false;

                int unlocked = CryptoPlayerPrefs.GetInt("EGG_IS_UNLOCKED_" + i, 0);
                if (unlocked == 1) {
                    eggThemes[i].isLocked = false;
                }
                else {
                    eggThemes[i].isLocked = true;
                }
            }

            eggThemes[0].isLocked = false;
            eggThemes[currentEggId].isSelected = true;


            currentCarId = CryptoPlayerPrefs.GetInt("CURRENT_CAR_ID", 0);

            for (int i = 1; i < carThemes.Length; i++) {
                carThemes[i].isSelected = false;

                int unlocked = CryptoPlayerPrefs.GetInt("CAR_IS_UNLOCKED_" + i, 0);
                if (unlocked == 1) {
                    carThemes[i].isLocked = false;
                }
                else {
                    carThemes[i].isLocked = true;
                }
            }

            carThemes[0].isLocked = false;
            carThemes[currentCarId].isSelected = true;
        }
	}

	/// <summary>
	/// Writes only the two current ids under the level's keys; unlock flags are written at purchase
	/// time in SelectEgg and SelectCar.
	/// </summary>
	void SavePrefs() {
        if (GameMode.Instance.levelId == 2) {
            CryptoPlayerPrefs.SetInt("CURRENT_LEVEL_2_EGG_ID", currentEggId);

            CryptoPlayerPrefs.SetInt("CURRENT_LEVEL_2_CAR_ID", currentCarId);
        }

        else if (GameMode.Instance.levelId == 1) {
            CryptoPlayerPrefs.SetInt("CURRENT_EGG_ID", currentEggId);

            CryptoPlayerPrefs.SetInt("CURRENT_CAR_ID", currentCarId);
        }
	}

	/// <summary>
	/// LoadPrefs runs first so the designs and tiles built below reflect the saved state. Setting
	/// isShowingEggs to true just before PressShopButtonShowCars makes its guard pass, so opening
	/// the shop always builds the car tiles.
	/// </summary>
	public void Show() {
		LoadPrefs();

		containerShop.SetActive(true);

		// Level 1 shows env1 for theme 0 and env2 otherwise; level 2 turns env1 on and leaves env2
		// as it is.
		if (GameMode.Instance.levelId == 1) {
			if (ThemeManager.Instance.themeId == 0) {
				env1.SetActive(true);
				env2.SetActive(false);
			}
			else {
				env1.SetActive(false);
				env2.SetActive(true);
			}
		}
        else if (GameMode.Instance.levelId == 2) {
            env1.SetActive(true);
        }

        shopCamera.backgroundColor = ThemeManager.Instance.themes[ThemeManager.Instance.themeId].gameCameraBackgroundColor;

		UpdateCarDesign();
		UpdateEggDesign();

		isShowingEggs = true;

		PressShopButtonShowCars();

		// Stopping first keeps a single polling loop when Show is called while the shop is already
		// open.
		StopCoroutine("CheckShopVideoAds");

		StartCoroutine("CheckShopVideoAds");
	}

	public void Hide() {
		StopCoroutine("CheckShopVideoAds");
		FlushShopItems();
		containerShop.SetActive(false);
	}

	/// <summary>
	/// Destroys the tiles one by one from the front, then drops the list so ShowEggs or ShowCars
	/// make a new one. Detaching first takes each tile out of the content panel at once, since
	/// Destroy only removes the object at the end of the frame.
	/// </summary>
	private void FlushShopItems() {
		if (shopItems != null) {
			while(shopItems.Count > 0) {
				ShopItem itm = shopItems[0];
				shopItems.RemoveAt(0);
				itm.transform.SetParent(null);
				Destroy(itm.gameObject);
			}

			shopItems = null;
		}
	}

	/// <summary>
	/// Every 3 seconds this shows the shop's video button if a Heyzap incentivized ad is ready,
	/// otherwise it hides the button and requests an ad. It runs until Hide or a new Show stops it.
	/// </summary>
	IEnumerator CheckShopVideoAds() {
		while(true) {
			if (HZIncentivizedAd.IsAvailable()) {
				MenuLogic.Instance.panelShopButtonVideoAd.SetActive(true);
			}
			else {
				MenuLogic.Instance.panelShopButtonVideoAd.SetActive(false);
				HZIncentivizedAd.Fetch();
			}

			yield return new WaitForSeconds(3.0f);
		}
	}

	public void PressShopButtonWatchVideoAd() {
		MenuLogic.Instance.panelShopButtonVideoAd.SetActive(false);
		AdsManager.Instance.ShowVideoAdForCoinsFromShop();
	}

	public void PressShopButtonShowEggs() {
		if (!isShowingEggs) {
			ShowEggs();
		}
	}

	private void ShowEggs() {
		FlushShopItems();

		isShowingEggs = true;

		// Panel height is 60 per theme plus 80, which is 120 per row of two tiles; six themes give
		// 600 by 440.
		int themeCount = eggThemes.Length;

		// resize the shop panel
		Vector2 panelSize = new Vector2(600f, (themeCount * 60f) + 80f);
		MenuLogic.Instance.panelShopContentShop.GetComponent<RectTransform>().sizeDelta = panelSize;

		if (shopItems == null) {
			shopItems = new List<ShopItem>();
		}

		int row = 0;

		// Tiles fill two columns at x 128 and 380, stepping down 120 per row from y -80: theme 0
		// lands at (128, -80), theme 1 at (380, -80), theme 2 at (128, -200).
		for (int i = 0; i < themeCount; i++) {
			Transform item = Instantiate( shopItemPrefab).transform;
			item.SetParent(MenuLogic.Instance.panelShopContentShop);

			if((i%2) == 0) {
				spawnPosition = new Vector3(128f, (row * - 120f) - 80f, 0f);
			}
			else {
				spawnPosition = new Vector3(380f, (row * - 120f) - 80f, 0f);
				row++;
			}

			item.localPosition = spawnPosition;
			item.localEulerAngles = new Vector3(0f, 0f, 0f);
			item.localScale = Vector3.one;
			// The list was just emptied, so the tile for theme i is shopItems[i], which SelectEgg
			// relies on.
			shopItems.Add( item.gameObject.GetComponent<ShopItem>() );

			if (eggThemes[i].type == EGGTYPE.EggA || eggThemes[i].type == EGGTYPE.RingA) {
				shopItems[i].Init(ShopItem.TYPE.Egg, i, eggThemes[i].eggShopColor, eggThemes[i].eggShopColor, eggThemes[i].isLocked, eggThemes[i].price, eggThemes[i].isSelected);	
			}
			else {
				shopItems[i].Init(ShopItem.TYPE.EggB, i, eggThemes[i].eggShopColor, eggThemes[i].eggColor2, eggThemes[i].isLocked, eggThemes[i].price, eggThemes[i].isSelected);	
			}
		}
	}

	/// <summary>
	/// A locked theme is bought only if the coins cover its price: the coins are spent, the current
	/// level's unlock flag is saved at once and the achievement check runs. Short of coins, the
	/// player gets an error sound and a coin shake and the selection stays. Otherwise the theme
	/// becomes the selection, the egg is redrawn and the new id is saved.
	/// </summary>
	public void SelectEgg(ShopItem __item) {
		if (eggThemes[__item.id].isLocked) {
			if (ScoreManager.Instance.GetCoinAvailable() >= eggThemes[__item.id].price) {
				SoundManager.Instance.PlayUnlock();

				eggThemes[__item.id].isLocked = false;
				ScoreManager.Instance.UseCoins(eggThemes[__item.id].price);

                if (GameMode.Instance.levelId == 2) {
                    CryptoPlayerPrefs.SetInt("LEVEL_2_EGG_IS_UNLOCKED_" + __item.id, 1);
                }

                else if (GameMode.Instance.levelId == 1) {
                    CryptoPlayerPrefs.SetInt("EGG_IS_UNLOCKED_" + __item.id, 1);
                }
				

				CryptoPlayerPrefs.Save();

				__item.UnlockNow(false);

				CheckEggAchievements();
			}
			else {
				SoundManager.Instance.PlayError();

				MenuLogic.Instance.ShakeCoins();

				return;
			}
		}

		// The old highlight is found by index in shopItems, which holds the egg tiles whenever an
		// egg tile was tapped.
		shopItems[currentEggId].Unselect();
		eggThemes[currentEggId].isSelected = false; 

		currentEggId = __item.id;

		shopItems[currentEggId].Select();
		eggThemes[currentEggId].isSelected = true; 

		UpdateEggDesign();
		UpdateEggColor();

		animationEgg.Play("ShopEggAnimation");
        
		SavePrefs();
	}

	/// <summary>
	/// On level 2 only RingB shows the eggB model, and on level 1 only EggB does; other level ids
	/// leave both models as they were.
	/// </summary>
	private void UpdateEggDesign() {
		if (GameMode.Instance.levelId == 2) {
			if (eggThemes[currentEggId].type == EGGTYPE.RingB) {
                eggA.SetActive(false);
				eggB.SetActive(true);
            }
			else {
                eggA.SetActive(true);
                eggB.SetActive(false);
			}
		}
        else if (GameMode.Instance.levelId == 1) {
            if (eggThemes[currentEggId].type == EGGTYPE.EggB) {
                eggA.SetActive(false);
                eggB.SetActive(true);
            }
            else {
                eggA.SetActive(true);
                eggB.SetActive(false);
            }
        }
	}

	/// <summary>
	/// eggMat and eggB1Mat share eggColor, and eggB2Mat takes eggColor2; ThemeManager also calls
	/// this after a theme change.
	/// </summary>
	public void UpdateEggColor() {
		ThemeManager.Instance.eggMat.color = eggThemes[currentEggId].eggColor;
		ThemeManager.Instance.eggB1Mat.color = eggThemes[currentEggId].eggColor;
		ThemeManager.Instance.eggB2Mat.color = eggThemes[currentEggId].eggColor2;
	}

	public void PressShopButtonShowCars() {
		if (isShowingEggs) {
			ShowCars();
		}
	}

	/// <summary>
	/// Same layout and sizing as ShowEggs, built from carThemes; a tile gets the decal look only
	/// when its theme has hasDecal set.
	/// </summary>
	private void ShowCars() {
		FlushShopItems();

		isShowingEggs = false;

		int themeCount = carThemes.Length;

		// resize the shop panel
		Vector2 panelSize = new Vector2(600f, (themeCount * 60f) + 80f);
		MenuLogic.Instance.panelShopContentShop.GetComponent<RectTransform>().sizeDelta = panelSize;

		if (shopItems == null) {
			shopItems = new List<ShopItem>();
		}

		int row = 0;
		for (int i = 0; i < themeCount; i++) {
			Transform item = Instantiate( shopItemPrefab).transform;
			item.SetParent(MenuLogic.Instance.panelShopContentShop);

			if((i%2) == 0) {
				spawnPosition = new Vector3(128f, (row * - 120f) - 80f, 0f);
			}
			else {
				spawnPosition = new Vector3(380f, (row * - 120f) - 80f, 0f);
				row++;
			}

			item.localPosition = spawnPosition;
			item.localEulerAngles = new Vector3(0f, 0f, 0f);
			item.localScale = Vector3.one;
			shopItems.Add( item.gameObject.GetComponent<ShopItem>());

			if (!carThemes[i].hasDecal) {
				shopItems[i].Init(ShopItem.TYPE.Car, i, carThemes[i].carBodyColor, carThemes[i].carBodyColor, carThemes[i].isLocked, carThemes[i].price, carThemes[i].isSelected);
			}
			else {
				shopItems[i].Init(ShopItem.TYPE.CarWithDecal, i, carThemes[i].carBodyColor, carThemes[i].carDecalColor, carThemes[i].isLocked, carThemes[i].price, carThemes[i].isSelected);
			}
		}
	}

	/// <summary>
	/// Same buy-then-select flow as SelectEgg, with the car unlock keys, car achievement and car
	/// redraw.
	/// </summary>
	public void SelectCar(ShopItem __item) {
		if (carThemes[__item.id].isLocked) {
			if (ScoreManager.Instance.GetCoinAvailable() >= carThemes[__item.id].price) {
				SoundManager.Instance.PlayUnlock();

				carThemes[__item.id].isLocked = false;
				ScoreManager.Instance.UseCoins(carThemes[__item.id].price);

                if (GameMode.Instance.levelId == 2) {
                    CryptoPlayerPrefs.SetInt("LEVEL_2_CAR_IS_UNLOCKED_" + __item.id, 1);
                }
                else if (GameMode.Instance.levelId == 1) {
                    CryptoPlayerPrefs.SetInt("CAR_IS_UNLOCKED_" + __item.id, 1);
                }

                CryptoPlayerPrefs.Save();

				__item.UnlockNow(false);

				CheckCarAchievements();
			}
			else {
				SoundManager.Instance.PlayError();

				MenuLogic.Instance.ShakeCoins();

				return;
			}
		}

		shopItems[currentCarId].Unselect();
		carThemes[currentCarId].isSelected = false; 

		currentCarId = __item.id;

		shopItems[currentCarId].Select();
		carThemes[currentCarId].isSelected = true; 

		UpdateCarDesign();
		UpdateCarColors();

		animationCar.Play("ShopCarAnimation");

		SavePrefs();
	}

	private void UpdateCarDesign() {
		if (carThemes[currentCarId].hasDecal) {
			carDecal.SetActive(true);
		}
		else {
			carDecal.SetActive(false);
		}
	}

	public void UpdateCarColors() {
		ThemeManager.Instance.carBodyMat.color = carThemes[currentCarId].carBodyColor;
		ThemeManager.Instance.carContainerMat.color = carThemes[currentCarId].carContainerColor;
		ThemeManager.Instance.carBottomBorderMat.color = carThemes[currentCarId].carBottomBorderColor;
		ThemeManager.Instance.carLightMat.color = carThemes[currentCarId].carLightColor;
		ThemeManager.Instance.carWheelOuterMat.color = carThemes[currentCarId].carWheelOuterColor;

		ThemeManager.Instance.carDecalMat.color = carThemes[currentCarId].carDecalColor;
	}

	/// <summary>
	/// Starts at 1 because LoadPrefs always unlocks theme 0, and stops at the first locked theme;
	/// the achievement call happens only when none remain locked.
	/// </summary>
	private void CheckEggAchievements() {
		bool isAllUnlocked = true;

		for (int i = 1; i < eggThemes.Length; i++) {
			if (eggThemes[i].isLocked) {
				isAllUnlocked = false;
				break;
			}
		}

		if (isAllUnlocked) {
			// allow the player unlock thier achievement if they havent already
			ScoreManager.Instance.AchievementUnlockAllEggs();
		}
	}

	private void CheckCarAchievements() {
		bool isAllUnlocked = true;

		for (int i = 1; i < carThemes.Length; i++) {
			if (carThemes[i].isLocked) {
				isAllUnlocked = false;
				break;
			}
		}

		if (isAllUnlocked) {
			// allow the player unlock thier achievement if they havent already
			ScoreManager.Instance.AchievementUnlockAllCars();
		}
	}
}
