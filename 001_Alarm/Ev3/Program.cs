internal static class Program
{
    private static void Main()
    {
        _SmallBasicProgram._Main();
    }
}
