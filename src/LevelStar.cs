/// <summary>
/// The best stars of one level, saved as "world:level:star".
/// </summary>
public class LevelStar
{
    public int world;
    public int level;
    public int star;

    /// <summary>
    /// Needs at least three colon-separated integers: fewer parts throw IndexOutOfRangeException,
    /// and a non-numeric part throws FormatException.
    /// </summary>
    public LevelStar(string saved)
    {
        string[] values = saved.Split(':');
        world = int.Parse(values[0]);
        level = int.Parse(values[1]);
        star = int.Parse(values[2]);
    }

    public LevelStar(int world, int level, int star)
    {
        this.world = world;
        this.level = level;
        this.star = star;
    }

    /// <summary>
    /// Gives the form the string constructor reads back, so world 1, level 4 and star 3 become
    /// "1:4:3".
    /// </summary>
    public override string ToString()
    {
        return world + ":" + level + ":" + star;
    }
}
