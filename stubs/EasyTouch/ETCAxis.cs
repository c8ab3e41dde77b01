// Stand-in for Easy Touch Controls' ETCAxis: how fast the axis responds.
public class ETCAxis
{
    public float speed;
}
