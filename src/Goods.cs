/// <summary>
/// Each car's price in coins; Car0, the first car, is free.
/// </summary>
public enum Goods:int{
	Car0=0,
	Car1=5100,
	Car2=12000,
	Car3=7500,
	Car4=30000
}
