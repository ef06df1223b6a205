/*
 * Resets the tutorial each time this object is enabled: the complete panel hides and the first
 * step shows.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public GameObject completePanel;
    public GameObject firstObj;
	void Start ()
    {
	}

    void OnEnable()
    {
        completePanel.gameObject.SetActive(false);
        firstObj.gameObject.SetActive(true);
    }
}
