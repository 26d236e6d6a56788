/*
 * Returns the input string with "hi" appended; a null input yields "hi".
 */
namespace IxvaVo.Prototype
{
    public static class ExtensionMethodExample
    {
        public static string Test(string inputstring)
        {
            return inputstring + "hi";
        }
    }

}
