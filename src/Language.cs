/*
 * Generates pseudo-words from letter statistics, keeping a 27-slot table over the apostrophe and a
 * to z for each context of up to three preceding letters. fromRaw reads at most a million lines,
 * strips accents, lowercases, counts which letter follows each context, and turns the counts into
 * cumulative probabilities. saveData and fromData write and read those tables as comma-separated
 * lines. genWord picks a length from 2 to 9 and draws each letter from its context's table,
 * backing off to shorter contexts when one is unseen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class Language
{
	static int depth = 3;

	Dictionary<string, float[]> data;

	private Language(Dictionary<string, float[]> data)
	{
		this.data = data;
	}

	public static string normalize(string input)
	{
		// FormKD splits an accented letter into its base letter plus a combining mark, and the
		// marks are dropped, so é becomes e.
		string normalized = input.Normalize(NormalizationForm.FormKD);

		StringBuilder sb = new StringBuilder();
		foreach (char c in normalized)
		{
			if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
			{
				sb.Append(c);
			}
		}

		return sb.ToString().Normalize(NormalizationForm.FormC).ToLower();
	}

	public static Language fromRaw(string file)
	{
		using (FileStream fs = File.OpenRead(file))
		using (StreamReader reader = new StreamReader(fs))
		{
			int i = 0;
			Dictionary<string, float[]> data = new Dictionary<string, float[]>();
			string line;
			while ((line = reader.ReadLine()) != null && i < 1000000)
			{
				processLineRaw(line, data);
				i++;
			}

			return new Language(normalizeLanguageData(data));
		}
	}

	private static void processLineRaw(string word, Dictionary<string, float[]> data)
	{
		string normalizedWord = normalize(word);

		// Regex="^[a-z']*$"
		Regex re = new Regex("^[a-z']*$");

		// Words that still hold digits, spaces or other characters after normalising are skipped
		// whole.
		if (!re.IsMatch(normalizedWord))
			return;

		if (word.Length == 0)
			return;

		for (int i = 0; i < normalizedWord.Length; i++)
		{
			// For "abcd", the contexts "", "a" and "ab" precede a, b and c, then "abc" precedes d.
			if (i + 1 <= depth)
			{
				increaseCount(normalizedWord.Substring(0, i), normalizedWord[i], data);
			}
			else
			{
				increaseCount(normalizedWord.Substring(i - depth, depth), normalizedWord[i], data);
			}
		}
	}

	public static Language fromData(string file)
	{
		using (FileStream fs = File.OpenRead(file))
		using (StreamReader reader = new StreamReader(fs))
		{
			Dictionary<string, float[]> data = new Dictionary<string, float[]>();
			string line;

			while ((line = reader.ReadLine()) != null)
			{
				processLineFormatted(line, data);
			}

			return new Language(data);
		}
	}

	private static void processLineFormatted(string line, Dictionary<string, float[]> data)
	{
		string[] values = line.Split(',');
		var set = new float[27];
		string key = values[0];
		for (int i = 1; i < 28; i++)
		{
			set[i - 1] = float.Parse(values[i], CultureInfo.InvariantCulture);
		}
		data.Add(key, set);
	}

	private static void increaseCount(string root, char c, Dictionary<string, float[]> data)
	{
		if (!data.ContainsKey(root))
		{
			data[root] = new float[27];
		}
		data[root][charToIndex(c)]++;
	}

	private static int charToIndex(char key)
	{
		if (key == '\'')
		{
			return 0;
		}
		// Apostrophe is 0 and a to z are 1 to 26; the regex filter keeps other characters out.
		return 1 + key - 'a';
	}

	private static char indexToChar(int index)
	{
		if (index == 0)
		{
			return '\'';
		}
		return (char)('a' + (index - 1));
	}

	private static Dictionary<string, float[]> normalizeLanguageData(Dictionary<string, float[]> data)
	{
		foreach (KeyValuePair<string, float[]> entry in data)
		{
			float sum = 0;
			for (var i = 0; i < 27; i++)
			{
				sum += entry.Value[i];
			}
			// Every stored context has at least one count, so the sum is positive; counts 1 and 3
			// in two slots become 0.25 and then cumulative 1.0.
			Debug.Assert(sum > 0);
			for (var i = 0; i < 27; i++)
			{
				entry.Value[i] /= sum;
			}
			float cumulSum = 0;
			for (var i = 0; i < 27; i++)
			{
				cumulSum += entry.Value[i];
				entry.Value[i] = cumulSum;
			}
		}
		return data;
	}

	public void saveData(string file)
	{
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, float[]> entry in data)
		{
			sb.Append(entry.Key);
			for (var i = 0; i < 27; i++)
			{
				sb.Append(',');
				sb.Append(entry.Value[i].ToString(CultureInfo.InvariantCulture));
			}
			sb.Append('\n');
		}
		File.WriteAllText(file, sb.ToString());
	}

	public string genWord()
	{
		var wordSize = 2 + (int)(8 * Helper.getRandom());
		var word = "";
		for (int i = 0; i < wordSize; i++)
		{
			if (i + 1 <= depth)
			{
				word += getNextChar(word.Substring(0, i), Helper.getRandom());
			}
			else
			{
				word += getNextChar(word.Substring(i - depth, depth), Helper.getRandom());
			}
		}
		return word;
	}

	private char getNextChar(string root, float rand)
	{
		if (!data.ContainsKey(root))
		{
			Debug.Assert(root != "");
			// Drops the first letter of an unseen context and retries; the empty context exists
			// once any word has been counted.
			return getNextChar(root.Substring(1, root.Length - 1), rand);
		}
		for (int i = 0; i < 27; i++)
		{
			// First slot whose cumulative value reaches the draw: with 0.25 and 1.0, a draw of 0.3
			// gives the second character.
			if (data[root][i] >= rand)
			{
				return indexToChar(i);
			}
		}
		Debug.Assert(false);
		return 'z';
	}
}
