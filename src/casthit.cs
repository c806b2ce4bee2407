/// <summary>
/// Plain value type that groups an integer index, a float distance and a string name.
/// </summary>
struct casthit
{
    public int index;
    public float distance;
    public string name;
}
