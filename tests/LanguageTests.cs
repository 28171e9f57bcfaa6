/*
 * Trains a Language on a small word list in a temporary folder and checks the words it makes up.
 * It then saves the model under a French culture, reloads and resaves it, and expects both files
 * to match.
 */
using System.Globalization;
using System.IO;
using Xunit;

public class LanguageTests
{
	[Fact]
	public void learnsFromAWordListMakesUpWordsAndSavesTheModel()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		string raw = Path.Combine(dir, "words.txt");
		File.WriteAllLines(raw, new[] { "bonjour", "Été", "chat", "chien", "ax2", "porte-clé", "" });

		Language language = Language.fromRaw(raw);
		for (int n = 0; n < 200; n++)
		{
			string word = language.genWord();
			Assert.InRange(word.Length, 2, 9);
			// The allowed letters are those of bonjour, chat and chien, so the accents, hyphen, x,
			// 2, p and l in the other entries must never appear.
			Assert.Matches("^[bonjurtechai]+$", word);
		}

		// A comma decimal separator must not reach the comma-separated file.
		CultureInfo before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		string saved = Path.Combine(dir, "saved.csv");
		string again = Path.Combine(dir, "again.csv");
		language.saveData(saved);
		Language.fromData(saved).saveData(again);
		Assert.Equal(File.ReadAllText(saved), File.ReadAllText(again));
		Assert.All(File.ReadAllLines(saved), line => Assert.Equal(28, line.Split(',').Length));
		CultureInfo.CurrentCulture = before;
		Directory.Delete(dir, true);
	}
}
