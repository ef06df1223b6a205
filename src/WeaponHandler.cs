/*
 * Turns saved ownership flags into equipped weapons. Awake marks the knife as owned, and every
 * frame Update reads each weapon's PlayerPrefs key and sets haveWeapon on its WeaponBehavior when
 * the value is 1.
 */
using UnityEngine;

public class WeaponHandler : MonoBehaviour {
	public GameObject Knife;
	public GameObject AK47;
	public GameObject Sniper;
	public GameObject Pistol;
	public GameObject Shotgun;
	public GameObject MP5;
	public GameObject M4;
	public GameObject Garnade;
	public GameObject shield;
	public GameObject flashlight;
    public GameObject knifePickup;
    public PlayerWeapons pWeapons;
	/// <summary>
	/// Knife is set to 1 each time this runs, so the knife is always owned in this scene.
	/// </summary>
	void Awake()
    {
      
        PlayerPrefs.SetInt("Knife", 1);
    }
	// Update is called once per frame
	void Update () {
        // Owning the knife also hides the knife pickup.
        if (PlayerPrefs.GetInt("Knife") == 1)
        {
            knifePickup.gameObject.SetActive(false);
            Knife.GetComponent<WeaponBehavior>().haveWeapon = true;
        }
			

        // Flags here only ever switch haveWeapon on; a value other than 1 leaves the weapon as it
        // was, and polling every frame picks up purchases made mid-scene.
        if (PlayerPrefs.GetInt("AK47") == 1)
            AK47.GetComponent<WeaponBehavior>().haveWeapon = true;

        if (PlayerPrefs.GetInt("MP5") == 1)
            MP5.GetComponent<WeaponBehavior>().haveWeapon = true;

        if (PlayerPrefs.GetInt("Shotgun") == 1)
            Shotgun.GetComponent<WeaponBehavior>().haveWeapon = true;

        if (PlayerPrefs.GetInt("Sniper") == 1)
            Sniper.GetComponent<WeaponBehavior>().haveWeapon = true;

        if (PlayerPrefs.GetInt("M4") == 1)
            M4.GetComponent<WeaponBehavior>().haveWeapon = true;
	
		//adding Pistol to the list of weapon
		if (PlayerPrefs.GetInt ("Pistol") == 1) {
            print("pistol");
            Pistol.GetComponent<WeaponBehavior>().haveWeapon = true;
		}
        // The store saves a bought grenade under "GrenadePurchased".
        if (PlayerPrefs.GetInt("GrenadePurchased") == 1)
            Garnade.GetComponent<WeaponBehavior>().haveWeapon = true;

        if (PlayerPrefs.GetInt("FlashLight") == 1)
            flashlight.GetComponent<WeaponBehavior>().haveWeapon = true;

        if (PlayerPrefs.GetInt("Shield") == 1)
            shield.GetComponent<WeaponBehavior>().haveWeapon = true;
	}
}
