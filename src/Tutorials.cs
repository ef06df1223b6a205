/*
 * Steps through a tutorial chain: GOTIT hides this step and shows the one in next.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorials : MonoBehaviour
{
    public GameObject next;
    public void GOTIT()
    {
        gameObject.SetActive(false);
        next.gameObject.SetActive(true);
    }
}
