/// <summary>
/// A ray hit record: index, distance and name.
/// </summary>
struct casthit {
	public int index;
	public float distance;
	public string name;
}
