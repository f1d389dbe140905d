/*
 * Holds the shared game state (score, combo, drops left for the bin, the columns and two panels)
 * behind a static instance set in Awake. Its methods add points, raise the combo, show the panels,
 * and write the board to save.txt.
 */
using System.IO;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public int score = 0;
    public int combo = 1;
    public int DropsCount = 3;
    public ParticleSystem cardDestroyParticle;
    public ParticleSystem blastParticle;
    public GameObject rateUsPanel;
    public GameObject gameOverPanel;
    public Transform[] columns;

    void Awake ()
    {
        instance = this;
    }

    public void AddPoints (int points)
    {
        score += points;
    }

    public void ShowBlast ()
    {
        combo++;
        blastParticle.Play ();
    }

    public void CheckRateUs ()
    {
        rateUsPanel.SetActive (true);
    }

    public void CheckGameOver ()
    {
        foreach (Transform column in columns) {
            // More than 8 means a ninth card; the panel is shown if any column has one.
            if (column.childCount > 8) {
                gameOverPanel.SetActive (true);
            }
        }
    }

    // save.txt: the score, the drops left, then a line of card indices a column.
    public void SaveGame ()
    {
        string save = score + "\n" + DropsCount;
        foreach (Transform column in columns) {
            save += "\n";
            for (int i = 0; i < column.childCount; i++) {
                // Each index gets a trailing space, so a column holding index 3 writes "3 " and an
                // empty column writes a blank line.
                save += column.GetChild (i).GetComponent<Card> ().Index + " ";
            }
        }
        File.WriteAllText ("save.txt", save);
    }
}
