/// <summary>
/// XP needed to pass each player level: table[level]. The last level cannot be passed.
/// </summary>
public static class XPTable
{
    public static int[] table;

    static XPTable()
    {
        table = new int[101];
        for (int level = 0; level < table.Length - 1; level++)
        {
            table[level] = 50 * level * (level + 1);
        }
        table[table.Length - 1] = int.MaxValue;
    }
}
