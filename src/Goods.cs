/// <summary>
/// Gives each car an int value; Car0 is zero, the rest unordered.
/// </summary>
public enum Goods:int{
	Car0=0,
	Car1=5100,
	Car2=12000,
	Car3=7500,
	Car4=30000
}
