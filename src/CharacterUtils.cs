/// <summary>
/// Names and short terms of each RACE and GENDER, indexed by the enum value.
/// </summary>
public static class CharacterUtils
{
    public static string[] raceToName = { "Wafi", "Human" };
    public static string[] genderToName = { "Male", "Female" };
    public static string[] raceTerm = { "W", "H" };
    public static string[] genderTerm = { "M", "F" };
}
