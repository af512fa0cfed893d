/*
 * Turns a stored string back into text by XOR-ing every character with an integer key.
 */
using System.Reflection;

internal class Module1
{
    public static string SERT(string e, int n)
    {
        // Calls from any other assembly get null instead of text.
        if (Assembly.GetExecutingAssembly().FullName != Assembly.GetCallingAssembly().FullName)
        {
            return null;
        }
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        string text = e;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            stringBuilder.Append((char)((int)c ^ n));
        }
        return stringBuilder.ToString();
    }
}
