/// <summary>
/// The highest open level of one world, saved as "world:level".
/// </summary>
public class UnlockWorldData
{
    public int world;
    public int level;

    public UnlockWorldData(string saved)
    {
        string[] values = saved.Split(':');
        world = int.Parse(values[0]);
        level = int.Parse(values[1]);
    }

    public UnlockWorldData(int world, int level)
    {
        this.world = world;
        this.level = level;
    }

    public override string ToString()
    {
        return world + ":" + level;
    }
}
