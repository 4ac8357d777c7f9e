using System;
using System.Text;

public static class StringUtil
{
	/// <summary>
	/// Wraps the text to width columns, a wide (non-ASCII) character taking two.
	/// </summary>
	public static string WarpWord(this string text, int width)
	{
		return Wrap(text, line => {
			int columns = 0;
			foreach (char c in line)
				columns += c < 0x80 ? 1 : 2;
			return columns <= width;
		});
	}

	/// <summary>
	/// Breaks lines that do not fit, after their last space when they have one.
	/// </summary>
	public static string Wrap(string text, Func<string, bool> fits)
	{
		StringBuilder sb = new StringBuilder();
		string line = string.Empty;
		foreach (char c in text)
		{
			if (c == '\n')
			{
				sb.Append(line).Append('\n');
				line = string.Empty;
				continue;
			}
			if (line.Length > 0 && !fits(line + c))
			{
				int space = c == ' ' ? line.Length : line.LastIndexOf(' ');
				if (space <= 0)
					space = line.Length;
				sb.Append(line, 0, space).Append('\n');
				line = line.Substring(Math.Min(space + 1, line.Length));
				if (c == ' ' && line.Length == 0)
					continue;
			}
			line += c;
		}
		return sb.Append(line).ToString();
	}
}
