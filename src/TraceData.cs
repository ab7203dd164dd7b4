/// <summary>
/// Static count of traffic vehicles passed, reset to zero by Initialization.
/// </summary>
public class TraceData {
    public static int CarsCount { get; set; }

    public static void Initialization()
    {
        CarsCount = 0;
    }
}
