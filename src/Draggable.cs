using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Lets a UI card be dragged out of its hand row. On release the card is returned, discarded on a
/// DropZone, or locked into a Column, where the top cards are then merged again and again. It reads
/// LayoutElement, CanvasGroup and AudioSource from its own object.
/// </summary>
public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// The card is reparented here on release. The field is public so other code can redirect it;
    /// otherwise it stays the parent the drag started from.
    /// </summary>
    public Transform parentToReturnTo = null;
    /// <summary>
    /// OnDrag moves the placeholder into this container whenever it differs from the placeholder's
    /// current parent.
    /// </summary>
    public Transform placeholderParent = null;

    /// <summary>
    /// Kept so that CardsGenerator can still be reached after the card has left its hand.
    /// </summary>
    private Transform hand;

    private GameObject placeholder = null;

    /// <summary>
    /// Punch scale applied to the surviving card of a merge, over animationTime seconds.
    /// </summary>
    private Vector3 punchVec = new Vector3(-0.2f, -0.2f, 1f);
    private float animationTime = 0.5f;

    public void OnBeginDrag (PointerEventData eventData)
    {
        hand = this.transform.parent;
        // The placeholder copies the card's preferred size with no flex, so the hand layout keeps
        // a gap of the same size.
        placeholder = new GameObject();
        placeholder.transform.SetParent(this.transform.parent);
        LayoutElement le = placeholder.AddComponent<LayoutElement>();
        le.preferredWidth = this.GetComponent<LayoutElement> ().preferredWidth;
        le.preferredHeight = this.GetComponent<LayoutElement> ().preferredHeight;
        le.flexibleWidth = 0;
        le.flexibleHeight = 0;

        placeholder.transform.SetSiblingIndex(this.transform.GetSiblingIndex());

        parentToReturnTo = this.transform.parent;
        placeholderParent = parentToReturnTo;
        // Moving the card up to the grandparent takes it out of the hand's layout, so it can
        // follow the pointer.
        this.transform.SetParent(this.transform.parent.parent);
        // Raycasts are turned off so pointer events reach the drop targets under the dragged card.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag (PointerEventData eventData)
    {
        if (!TimeManager.instance.isBusy)
        {
            this.transform.position = eventData.position;

            if (placeholder.transform.parent != placeholderParent)
                placeholder.transform.SetParent(placeholderParent);
            // The gap is always moved to the end of placeholderParent rather than to a
            // pointer-based position.
            placeholder.transform.SetSiblingIndex(placeholderParent.childCount);
        }
    }

    public void OnEndDrag (PointerEventData eventData)
    {
        // These steps run even while busy, so the card always lands back under parentToReturnTo
        // and the placeholder is always removed.
        GetComponent<AudioSource> ().Play ();
        this.transform.SetParent (parentToReturnTo);
        this.transform.SetSiblingIndex (parentToReturnTo.childCount);
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        Destroy (placeholder);
        if (!TimeManager.instance.isBusy) {
            if (this.transform.parent.CompareTag ("DropZone")) {
                hand.GetComponent<CardsGenerator> ().GenerateCard ();
                Destroy (this.gameObject);
                GameManager.instance.cardDestroyParticle.Play ();
                TimeManager.instance.isBusy = false;
                GameManager.instance.DropsCount--;
                Debug.Log ("not busy");
            } else if (this.transform.parent.CompareTag ("Column")) {
                // Dragging is disabled and isBusy is set before the merge check, which runs 0.1 s
                // later, so no other card can move meanwhile.
                GetComponent<Draggable> ().enabled = false;
                hand.GetComponent<CardsGenerator> ().GenerateCard ();
                TimeManager.instance.isBusy = true;
                TimeManager.instance.AddTimer (TimeManager.instance.CurrentTime + 0.1f, () => {
                    CheckTwoLastCards (parentToReturnTo);
                });
            }
        }
    }

    /// <summary>
    /// Index -1 works as a wildcard. For example, top two Index 3 and 3: the lower card becomes 4,
    /// combo*2*Points are added and the top card is removed. With a lower -1 under a top 5, the
    /// lower card becomes 6.
    /// </summary>
    void CheckTwoLastCards (Transform column)
    {
        if (column.childCount > 1) {
            TimeManager.instance.isBusy = true;
            Debug.Log ("busy");
            Debug.Log ("Checking two last cards");
            if (column.GetChild (column.childCount - 1).GetComponent<Card> ().Index == -1 || column.GetChild (column.childCount - 2).GetComponent<Card> ().Index == -1 || (column.GetChild (column.childCount - 1).GetComponent<Card> ().Index == column.GetChild (column.childCount - 2).GetComponent<Card> ().Index)) {
                Debug.Log ("Cards same. Combine");
                if (column.GetChild (column.childCount - 2).GetComponent<Card> ().Index == -1) {
                    int points = column.GetChild (column.childCount - 1).GetComponent<Card> ().Points;
                    GameManager.instance.AddPoints (GameManager.instance.combo * (points + points));
                    column.GetChild (column.childCount - 2).GetComponent<Card> ().Index = column.GetChild (column.childCount - 1).GetComponent<Card> ().Index + 1;
                } else {
                    int points = column.GetChild (column.childCount - 2).GetComponent<Card> ().Points;
                    GameManager.instance.AddPoints (GameManager.instance.combo * (points + points));
                    column.GetChild (column.childCount - 2).GetComponent<Card> ().Index++;
                }
                // The next check is scheduled only when the punch finishes, so chained merges play
                // one after another while busy stays true.
                column.GetChild (column.childCount - 2).DOPunchScale (punchVec, animationTime, 10, 1).OnComplete(() => {
                    TimeManager.instance.AddTimer (TimeManager.instance.CurrentTime + 0.1f, () => {
                        CheckTwoLastCards (parentToReturnTo);
                    });
                    GameManager.instance.SaveGame();
                });
                // Unity destroys objects at the end of the frame, so childCount is unchanged below
                // and childCount - 2 still points at the merged card.
                Destroy (column.GetChild (column.childCount - 1).gameObject);
                GameManager.instance.ShowBlast ();

                // Reaching Index 12 clears the whole column, adds 500 points and resets the combo.
                if (column.GetChild (column.childCount - 2).GetComponent<Card> ().Index == 12) {
                    for (int i = 0; i < column.childCount; i++) {
                        Destroy (column.GetChild (i).gameObject);
                    }      
                    GameManager.instance.CheckRateUs();
                    TimeManager.instance.isBusy = false;
                    GameManager.instance.AddPoints (500);
                    GameManager.instance.combo = 1;
                    TimeManager.instance.AddTimer (TimeManager.instance.CurrentTime + 0.1f, GameManager.instance.SaveGame);
                }
            } else {
                GameManager.instance.CheckGameOver ();

                // When combo is below 2, busy is cleared only after the bump animation ends.
                // Otherwise it is cleared at once.
                if (GameManager.instance.combo < 2)
                {
                    column.GetChild(column.childCount - 1).DOPunchPosition(10 * Vector3.up, 0.4f).OnComplete(() => {
                        TimeManager.instance.isBusy = false;
                        Debug.Log("not busy");
                        GameManager.instance.SaveGame();
                    });
                }
                else {
                    TimeManager.instance.isBusy = false;
                }
                GameManager.instance.combo = 1;
            }
        } else {
            // With fewer than two cards there is nothing to compare, so the game is saved and
            // unlocked.
            GameManager.instance.SaveGame();
            TimeManager.instance.isBusy = false;
            Debug.Log("not busy");
            GameManager.instance.combo = 1;
        }
    }

    private void OnDestroy()
    {
        // Stops DOTween tweens that target this transform, so they do not run on a destroyed
        // object.
        transform.DOKill();
    }
}
