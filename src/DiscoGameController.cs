using UnityEngine;

/// <summary>
/// The level being played: its difficulty and song, where its notes start, the score multiplier and
/// the dancer's animator.
/// </summary>
public class DiscoGameController : SingletonMonoBehaviour<DiscoGameController>
{
    public string levelDiff;
    public int songIndex;
    public float timeOffsetForStartNotes;
    public int multiplier;
    public Animator wafiFemaleDanceAnimator;
}
