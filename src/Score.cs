/*
 * Keeps name and value pairs for high scores, stored as alternating lines in
 * Content/Saves/Scores.txt. Sort orders a list by value, highest first. LoadScores appends saved
 * entries to the list it is given, and SaveScores writes at most the first five back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace MeltaTix
{
    class Score
    {
        public string Name;
        public int Value;

        /// <summary>
        /// Bubble sort in descending order; it stops early after a pass with no swap, and each
        /// later pass skips the tail that is already settled.
        /// </summary>
        public static void Sort(List<Score> data)
        {
            bool swapped = true;
            for (int j = 0; j < data.Count - 1 && swapped; ++j)
            {
                swapped = false;

                for (int i = 0; i < data.Count - 1 - j; ++i)
                {
                    Score current = data[i];
                    Score next = data[i + 1];
                    if (current.Value < next.Value)
                    {
                        swapped = true;
                        Score temp = data[i + 1];
                        data[i + 1] = data[i];
                        data[i] = temp;
                    }
                }
            }
        }

        public static List<Score> LoadScores(List<Score> HighScores)
        {
            StreamReader reader;
            if (File.Exists("Content/Saves/Scores.txt")) reader = new StreamReader("Content/Saves/Scores.txt");
            else return HighScores;
            String temp;
            while ((temp = reader.ReadLine()) != null)
            {
                // Each entry takes two lines; a value that fails to parse, or a missing last line,
                // throws inside the try and that entry is skipped.
                String temp2 = reader.ReadLine();
                try
                {
                    Score score = new Score();
                    score.Name = temp;
                    score.Value = int.Parse(temp2);
                    HighScores.Add(score);
                }
                catch
                {
                }
            }
            reader.Close();
            return HighScores;
        }

        public static void SaveScores(List<Score> HighScores)
        {
            StreamWriter writer = new StreamWriter("Content/Saves/Scores.txt");

            // Writes only the first five in list order, so sorting beforehand keeps the five
            // highest.
            for (int j = 0; j < (HighScores.Count > 5 ? 5 : HighScores.Count); j++)
            {
                writer.WriteLine(HighScores[j].Name);
                writer.WriteLine(HighScores[j].Value.ToString());
            }
            writer.Close();
        }
    }
}
