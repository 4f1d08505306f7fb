/*
 * Holds the UI references and star counts for one song entry; it has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SongButton : MonoBehaviour
{
    public Button button;
    public Text songName;
    public Image songIconLockUnlock;
    public Image starIcon1, starIcon2, starIcon3;
    public Image starIconEmpty1, starIconEmpty2, sterIconEmpty3;
    public Text starsCountLabel;
    public int index;
    public int starsReached;
    public int starsRequired;
}
