// The start plays the engine: Load builds the scene, Move sends a drag's events and runs the frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static Transform hand;
    static Transform[] zones;

    /// <summary>
    /// Order matters: GameManager and TimeManager wake and set their instances first, and the
    /// CardsGenerator goes last because adding it wakes it and deals the first card at once.
    /// </summary>
    public static void Load ()
    {
        UnityEngine.Object.NewScene ();
        GameManager manager = new GameObject ().AddComponent<GameManager> ();
        manager.cardDestroyParticle = new GameObject ().AddComponent<ParticleSystem> ();
        manager.blastParticle = new GameObject ().AddComponent<ParticleSystem> ();
        manager.rateUsPanel = new GameObject ();
        manager.gameOverPanel = new GameObject ();
        manager.rateUsPanel.SetActive (false);
        manager.gameOverPanel.SetActive (false);
        new GameObject ().AddComponent<TimeManager> ();
        Transform canvas = new GameObject ().transform;
        // Four columns, then the bin.
        zones = new Transform[5];
        for (int i = 0; i < zones.Length; i++) {
            zones[i] = new GameObject ().AddComponent<DropZone> ().transform;
            // Only the fifth zone, the bin, gets the DropZone tag that DropZone.OnDrop limits by
            // DropsCount.
            zones[i].gameObject.tag = i < 4 ? "Column" : "DropZone";
            zones[i].SetParent (canvas);
        }
        manager.columns = zones.Take (4).ToArray ();
        hand = new GameObject ().transform;
        hand.SetParent (canvas);
        hand.gameObject.AddComponent<CardsGenerator> ();
    }

    public static void Move (int zone)
    {
        // Always drags the hand's first card; an empty hand makes GetChild throw.
        PointerEventData eventData = new () { pointerDrag = hand.GetChild (0).gameObject };
        Draggable card = eventData.pointerDrag.GetComponent<Draggable> ();
        DropZone dropZone = zones[zone].GetComponent<DropZone> ();
        // Handlers run in Unity's order for a drag that ends over this zone.
        card.OnBeginDrag (eventData);
        dropZone.OnPointerEnter (eventData);
        card.OnDrag (eventData);
        dropZone.OnDrop (eventData);
        card.OnEndDrag (eventData);
        // 600 frames of 1/60 s move Time.time on by 10 seconds, firing any timer or punch tween
        // due by then.
        for (int i = 0; i < 600; i++) {
            UnityEngine.Object.Frame (1 / 60f);
        }
    }

    /// <summary>
    /// Each card's Points with a leading space, so indices 0 and 2 give " 2 8".
    /// </summary>
    static string Points (Transform zone) => string.Concat (Enumerable.Range (0, zone.childCount).Select (i => " " + zone.GetChild (i).GetComponent<Card> ().Points));

    public static void Main ()
    {
        Load ();
        GameManager manager = GameManager.instance;
        string line = "";
        do {
            // Inputs 1 to 4 pick columns 0 to 3 and b picks the bin; other text, like the empty
            // first line, gives -1 and only reprints.
            int zone = Array.IndexOf (new[] { "1", "2", "3", "4", "b" }, line.Trim ());
            if (zone >= 0) {
                Move (zone);
            }
            for (int i = 0; i < 4; i++) {
                Console.WriteLine ("column " + (i + 1) + ":" + Points (zones[i]));
            }
            Console.WriteLine ("hand:" + Points (hand) + "  score: " + manager.score + "  drops: " + manager.DropsCount + (manager.rateUsPanel.activeSelf ? "  rate us!" : ""));
        } while (!manager.gameOverPanel.activeSelf && (line = Console.ReadLine ()) != null);
        if (manager.gameOverPanel.activeSelf) {
            Console.WriteLine ("game over");
        }
    }
}
