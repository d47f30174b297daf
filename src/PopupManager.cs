/*
 * Drives two UI pieces: an item popup, which is the first child of this object and is filled from
 * an Interactable's description and icon, and a separate interaction-prompt panel. The show and
 * hide methods only switch these objects on and off.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour
{
    public Text description;
    public Image icon;

    public GameObject interactionPanel;
    public float interactionPanelOffset;

    public GameObject dayPanel;
    public void ShowItem(Interactable item) {
        // Depends on child order: the popup must be child index 0.
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        description.text = item.description;
        icon.sprite = item.icon;
    }

    internal void ClosePopup() {
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void ShowInteraction(Interactable item) {
        interactionPanel.SetActive(true);
    }

    public void HideInteraction() {
        interactionPanel.SetActive(false);
    }
}
