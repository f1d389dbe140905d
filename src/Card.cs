using UnityEngine;

public class Card : MonoBehaviour
{
    public int Index;

    // Index 0 is 2 points, 1 is 4 and so on; the wild card (-1) is 1.
    public int Points => 1 << (Index + 1);
}
