/*
 * Switches panel sets from a Dropdown on the same GameObject: option 0 shows weapons and their
 * properties, option 1 shows items and the score message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class DDController : MonoBehaviour {
    public GameObject weapons;
    public GameObject items;
    public GameObject weaponProperties;
    public GameObject scoreMessage;

    void Start()
    {
        // Only items is hidden here; the other panels keep their scene state until OptionChanged
        // first runs.
        items.gameObject.SetActive(false);
    }

    public void OptionChanged()
	{
        // Values other than 0 or 1 change nothing.
        if (this.gameObject.GetComponent<Dropdown>().value == 0)
        {
            weapons.gameObject.SetActive(true);
            items.gameObject.SetActive(false);
            scoreMessage.gameObject.SetActive(false);
            weaponProperties.gameObject.SetActive(true);

        }


        if (this.gameObject.GetComponent<Dropdown>().value == 1)
        {
            weapons.gameObject.SetActive(false);
            items.gameObject.SetActive(true);
            scoreMessage.gameObject.SetActive(true);
            weaponProperties.gameObject.SetActive(false);
        }
    }

   



}
