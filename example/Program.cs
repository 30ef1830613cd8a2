// The host's part: starts the game on "Main Menu" and reads commands, one a line, from standard input,
// running the frames between them and printing the log as it comes.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Host.UsePrefsFile(PrefsPath());
            Scenes.Register();
            Host.LoadScene("Main Menu");
            Host.RunFrame();
            string line;
            while ((line = Console.ReadLine()) != null)
                Console.Write(Commands.Execute(line));
        }

        /// <summary>Saved progress: PlayerPrefs.txt in the user's local application data, folder ArenaShooter.</summary>
        static string PrefsPath()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return Path.Combine(folder, "ArenaShooter", "PlayerPrefs.txt");
        }
    }

    public static class Commands
    {
        /// <summary>Runs one command and returns what it shows (show's listing, or what went wrong).</summary>
        public static string Execute(string line)
        {
            string[] word = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) return "";
            string rest = string.Join(" ", word.Skip(1));
            try
            {
                switch (word[0])
                {
                    case "click": return Pointer(rest, Host.Click);
                    case "press": return Pointer(rest, Host.Press);
                    case "release": return Pointer(rest, Host.Release);
                    case "drag":
                        {
                            float dx = Number(word[word.Length - 2]), dy = Number(word[word.Length - 1]);
                            GameObject target = Find(string.Join(" ", word.Skip(1).Take(word.Length - 3)));
                            if (target == null) return Missing(line);
                            Host.Drag(target, dx, dy);
                            return "";
                        }
                    case "key":
                        Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                        Host.RunFrame();
                        return "";
                    case "axis":
                        Host.SetAxis(word[1], Number(word[2]));
                        return "";
                    case "set":
                        {
                            GameObject target = Find(string.Join(" ", word.Skip(1).Take(word.Length - 2)));
                            Slider slider = target == null ? null : target.GetComponent<Slider>();
                            if (slider == null) return Missing(line);
                            slider.value = Number(word[word.Length - 1]);
                            Host.RunFrame();
                            return "";
                        }
                    case "wait":
                        Host.Run(Number(rest));
                        return "";
                    case "show": return Show();
                    default: return "Unknown command: " + line + Environment.NewLine;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                return "Cannot read: " + line + Environment.NewLine;
            }
        }

        static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

        static string Missing(string line) { return "No active object for: " + line + Environment.NewLine; }

        static string Pointer(string name, Action<GameObject> action)
        {
            GameObject target = Find(name);
            if (target == null) return Missing(name);
            action(target);
            Host.RunFrame();
            return "";
        }

        /// <summary>The first active object of that name, in the order made.</summary>
        public static GameObject Find(string name)
        {
            return Host.Objects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>The active scene, then each active Text, then each active object with a collider.</summary>
        public static string Show()
        {
            StringWriter text = new StringWriter();
            text.WriteLine("Scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            foreach (GameObject go in Host.Objects().Where(g => g.activeInHierarchy))
            {
                Text label = go.GetComponent<Text>();
                if (label != null) text.WriteLine("{0}: {1}", go.name, label.text);
            }
            foreach (GameObject go in Host.Objects().Where(g => g.activeInHierarchy && g.GetComponent<Collider>() != null))
                text.WriteLine("{0} at {1}", go.name, go.transform.position);
            return text.ToString();
        }
    }
}
