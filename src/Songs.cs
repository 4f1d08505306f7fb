/// <summary>
/// Its member names match the three keys SongsDatabase stores for each song.
/// </summary>
public enum Songs
{
    name,
    index,
    starsRequired
}
