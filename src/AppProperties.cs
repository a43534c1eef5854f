

/// <summary>
/// Holds a single public integer setting, hbType, which defaults to 3.
/// </summary>
public class AppProperties
{
    public int hbType = 3;

}
