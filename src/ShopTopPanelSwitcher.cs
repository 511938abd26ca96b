/*
 * Tab switcher that hides every panel and resets its button sprite, then shows the chosen panel
 * and highlights its button; Awake selects panel 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTopPanelSwitcher : MonoBehaviour {

    public Image[] buttonsImages;
    public GameObject[] panels;
    public Sprite activatedImage;
    public Sprite notActivatedImage;
	
	private void Awake ()
    {
        SelectPanel(0);
    }

    public void SelectPanel(int id)
    {
        // panels is indexed by the buttonsImages count, so it needs entries at matching indices.
        for (int i = 0; i < buttonsImages.Length; i++)
        {
            panels[i].SetActive(false);
            buttonsImages[i].sprite = notActivatedImage;
        }

        panels[id].SetActive(true);
        buttonsImages[id].sprite = activatedImage;

    }
}
