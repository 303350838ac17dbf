/// <summary>
/// Holds one shared RakshaRoot instance, created when the class is first used.
/// </summary>
public static class FastlaneBakedConfigRoot
{
    public static raksha.RakshaRoot BakedRoot = new raksha.RakshaRoot();
} 
