// Stand-in for the maker's Blowfish decoder: it decodes nothing (the keys it is given are placeholders).
public static class Blowfish
{
	public static string GetDornetroBlowfishDecodedText(string encodedText, string key)
	{
		return string.Empty;
	}
}
