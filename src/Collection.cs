/*
 * Holds a fixed table of character sets, each with names and prices in matching order, and looks a
 * set up by its folder name. An unknown folder name throws ArgumentException, and an index past a
 * set's end throws IndexOutOfRangeException. For example, GetPrice("Animals", 2) gives 300.
 */
using System;
using System.Linq;

/// <summary>
/// The character sets of the shop: each set's folder name, its characters and their prices.
/// </summary>
public class Collection {

    /// <summary>
    /// Shared instance built once, when the class is first used.
    /// </summary>
    public static readonly Collection Singleton = new Collection();

    private readonly CharacterSet[] sets = {
        new CharacterSet("Classic", new[] { "Jumper", "Ninja", "Robot" }, new[] { 0, 100, 200 }),
        new CharacterSet("Animals", new[] { "Frog", "Rabbit", "Kangaroo" }, new[] { 150, 150, 300 }),
        new CharacterSet("Kingston", new[] { "Kingston" }, new[] { 500 }),
    };

    /// <summary>
    /// Counts characters over all sets: 3 + 3 + 1 = 7.
    /// </summary>
    public int numAvailableCharacters {
        get { return sets.Sum(set => set.characters.Length); }
    }

    public string[] GetCharacters(string folderName) {
        return GetSet(folderName).characters;
    }

    public int GetPrice(string folderName, int index) {
        return GetSet(folderName).prices[index];
    }

    private CharacterSet GetSet(string folderName) {
        CharacterSet set = sets.FirstOrDefault(s => s.folderName == folderName);
        if (set == null) {
            throw new ArgumentException("No character set " + folderName);
        }
        return set;
    }

    private class CharacterSet {
        public readonly string folderName;
        public readonly string[] characters;
        public readonly int[] prices;

        public CharacterSet(string folderName, string[] characters, int[] prices) {
            this.folderName = folderName;
            this.characters = characters;
            this.prices = prices;
        }
    }
}
