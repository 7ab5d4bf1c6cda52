/*
 * Maps a sport or category name to an icon name, and to an SVG asset path, by matching the name's
 * words against keyword tables. Names are lowercased and split into letter-or-digit words. A key
 * matches a run of consecutive words, and its last word is compared as a prefix. Resolve takes the
 * first Map entry that matches, so table order decides ties, while Picture takes the longest
 * matching Art key.
 */
using System.Collections.Generic;
using System.Text;

namespace GalmeLia.App.Icons
{
    public static class SportIcons
    {
        public const string Fallback = "CircleDot";

        public static string Resolve(string name)
        {
            // The first match wins: "Ice Hockey" matches "hockey" and gives "Disc3", while a blank
            // name or one matching nothing gives Fallback.
            foreach ((string key, string icon) in Map)
                if (Matches(name, key))
                    return icon;

            return Fallback;
        }

        public static string Picture(string name)
        {
            string best = null;

            int weight = 0;

            foreach ((string key, string code) in Art)
            {
                // Skips keys no longer than the current best, so only a strictly longer key can
                // replace it, and equal-length ties keep the earlier entry. For example, "Table
                // Tennis" matches "tennis" (6 chars) and then "table tennis" (12 chars), so the
                // table tennis code wins.
                if (key.Length <= weight) continue;

                if (Matches(name, key))
                {
                    best = code;

                    weight = key.Length;
                }
            }

            // Returns null, not a fallback path, when no key matches.
            return best is null ? null : $"avares://GalmeLia.App/Assets/Sport/{best}.svg";
        }

        private static bool Matches(string name, string key)
        {
            if (string.IsNullOrWhiteSpace(name))
                return false;

            List<string> words = Words(name);

            string[] pattern = key.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);

            // Slides the pattern over every start position where all its words still fit, so a
            // pattern with more words than the name never matches.
            for (int start = 0; start + pattern.Length <= words.Count; start++)
            {
                bool match = true;

                for (int i = 0; i < pattern.Length && match; i++)
                {
                    string word = words[start + i];

                    // Only the final pattern word is a prefix test, so "econom" matches
                    // "economics" and "financ" matches "finance", while earlier pattern words must
                    // be equal.
                    match = i == pattern.Length - 1
                        ? word.StartsWith(pattern[i], System.StringComparison.Ordinal)
                        : word == pattern[i];
                }

                if (match)
                    return true;
            }

            return false;
        }

        private static List<string> Words(string name)
        {
            List<string> words = [];

            StringBuilder current = new StringBuilder();

            foreach (char c in name.ToLowerInvariant())
            {
                // Any character that is not a letter or digit ends the current word, so
                // "Formula-1" splits into "formula" and "1".
                if (char.IsLetterOrDigit(c))
                    current.Append(c);

                else if (current.Length > 0)
                {
                    words.Add(current.ToString());

                    current.Clear();
                }
            }

            if (current.Length > 0)
                words.Add(current.ToString());

            return words;
        }

        private static readonly (string Key, string Icon)[] Map =
        [
            ("soccer", "Goal"), ("football", "Goal"), ("volleyball", "Volleyball"), ("basketball", "Target"),
            ("tennis", "CircleDot"), ("baseball", "Diamond"), ("cricket", "Fence"), ("hockey", "Disc3"),
            ("rugby", "Egg"), ("golf", "FlagTriangleRight"), ("boxing", "Swords"), ("mma", "Swords"),
            ("ufc", "Swords"), ("fight", "Swords"), ("cycling", "Bike"), ("motor", "CarFront"),
            ("racing", "CarFront"), ("formula", "CarFront"), ("esport", "Gamepad2"), ("gaming", "Gamepad2"),
            ("sports", "Trophy"), ("geopolitic", "Globe"), ("politic", "Landmark"), ("election", "Vote"),
            ("crypto", "Bitcoin"), ("bitcoin", "Bitcoin"), ("finance", "ChartCandlestick"), ("earnings", "ChartNoAxesCombined"),
            ("econom", "Banknote"), ("tech", "Cpu"), ("culture", "Clapperboard"), ("science", "FlaskConical"),
            ("world", "Earth"), ("weather", "CloudRain")
        ];

        private static readonly (string Key, string Code)[] Art =
        [
            ("soccer", "1"), ("tennis", "2"), ("table tennis", "72382"), ("golf", "3"),
            ("cricket", "4"), ("rugby", "5"), ("boxing", "6"), ("mma", "6"), ("ufc", "6"),
            ("horse", "7"), ("horse racing", "7"), ("motor", "8"), ("formula", "8"), ("racing", "8"), ("handball", "1477"),
            ("darts", "3503"), ("greyhound", "4339"), ("snooker", "6422"), ("nfl", "6423"),
            ("american football", "6423"), ("baseball", "7511"), ("basketball", "7522"),
            ("hockey", "7524"), ("esport", "27454571"), ("gaming", "27454571"),
            ("volleyball", "998917"), ("financ", "6231")
        ];
    }
}
