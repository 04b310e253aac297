/*
 * Draws one shop tile for an egg or car theme and passes taps back to the shop. ShopManager
 * instantiates the tile and calls Init with the theme's colors, lock state, price and selection.
 * It later flips the highlight through UnlockNow, Select and Unselect. OnClick hands the tile to
 * ShopManager, which uses its type and id.
 */
using UnityEngine;

using UnityEngine.UI;

public class ShopItem : MonoBehaviour {
	public enum TYPE {
		Egg,
		Car,
		EggB,
		CarWithDecal
	}

	public TYPE type = TYPE.Egg;

	public int id = 0;

	public GameObject imageSelectedGO;

	public Image imageEgg;
	public GameObject imageEggGO;

	public Image imageEggB;
	public GameObject imageEggBGO;

	public Image imageEggB2;
	public GameObject imageEggB2GO;

	public Image imageCar;
	public GameObject imageCarGO;

	public Image imageCarDecal;
	public GameObject imageCarDecalGO;

	public Text price;

	public GameObject panelLocked;

	/// <summary>
	/// Each type branch sets all five image objects, so exactly one layout is visible. A locked
	/// tile shows the lock panel with its price and no highlight; an unlocked one goes through
	/// UnlockNow.
	/// </summary>
	public void Init(TYPE __type, int __id, Color __color, Color __color2, bool __isLocked, int __price, bool __isSelected) { // __egg color 1, __egg color 2
		type = __type;
		id = __id;

		if (type == TYPE.Egg) {
			imageEggGO.SetActive(true);
			imageEggBGO.SetActive(false);
			imageEggB2GO.SetActive(false);

			imageCarGO.SetActive(false);
			imageCarDecalGO.SetActive(false);

			imageEgg.color = __color;
		}
		else if (type == TYPE.EggB) {
			imageEggGO.SetActive(false);
			imageEggBGO.SetActive(true);
			imageEggB2GO.SetActive(false);

			imageCarGO.SetActive(false);
			imageCarDecalGO.SetActive(false);

			// On level 2 the two-part egg shows its second layer tinted with the first color and
			// the base with the second. Elsewhere only the base is shown, tinted with the first
			// color.
			if (GameMode.Instance.levelId == 2) {
				imageEggB2GO.SetActive(true);
				imageEggB2.color = __color;
				imageEggB.color = __color2;
			}
			else {
				imageEggB.color = __color;
			}
		}
		else if (type == TYPE.Car) {
			imageEggGO.SetActive(false);
			imageEggBGO.SetActive(false);
			imageEggB2GO.SetActive(false);

			imageCarGO.SetActive(true);
			imageCarDecalGO.SetActive(false);

			imageCar.color = __color;
		}
		else if (type == TYPE.CarWithDecal) {
			imageEggGO.SetActive(false);
			imageEggBGO.SetActive(false);
			imageEggB2GO.SetActive(false);

			imageCarGO.SetActive(true);
			imageCarDecalGO.SetActive(true);

			imageCar.color = __color;
			imageCarDecal.color = __color2;
		}

		if (__isLocked) {
			imageSelectedGO.SetActive(false);
			panelLocked.SetActive(true);
			price.text = __price.ToString();
		}
		else {
			UnlockNow(__isSelected);
		}
	}

	public void UnlockNow(bool __isSelected) {
		panelLocked.SetActive(false);

		if (__isSelected) {
			imageSelectedGO.SetActive(true);
		}
		else {
			imageSelectedGO.SetActive(false);
		}
	}

	public void Select() {
		imageSelectedGO.SetActive(true);
	}

	public void Unselect() {
		imageSelectedGO.SetActive(false);
	}

	/// <summary>
	/// Egg and EggB tiles go to SelectEgg and both car types go to SelectCar. The id set in Init is
	/// how the manager finds the theme.
	/// </summary>
	public void OnClick() {
		SoundManager.Instance.PlayButton();

		if (type == TYPE.Egg || type == TYPE.EggB) {
			ShopManager.Instance.SelectEgg(this);
		}
		else if (type == TYPE.Car || type == TYPE.CarWithDecal) {
			ShopManager.Instance.SelectCar(this);
		}
	}
}
