/*
 * Adds one card under this transform on Awake and on each GenerateCard call, with drag and layout
 * parts and a random Index from -1 to 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardsGenerator : MonoBehaviour
{
    void Awake ()
    {
        GenerateCard ();
    }

    public void GenerateCard ()
    {
        GameObject card = new GameObject ();
        card.transform.SetParent (this.transform);
        card.AddComponent<LayoutElement> ();
        card.AddComponent<CanvasGroup> ();
        card.AddComponent<AudioSource> ();
        card.AddComponent<Draggable> ();
        card.AddComponent<Card> ().Index = Random.Range (-1, 6);
    }
}
