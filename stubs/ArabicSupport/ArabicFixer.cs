// Stand-in for the ArabicSupport plug-in (ArabicFixer): written here from the game's calls, as no served
// package shapes Arabic into presentation forms. Fix(text) gives each Arabic letter the form that fits how it
// joins its neighbours (isolated, final, initial, medial; lam with alef as one ligature), then reverses each
// line for left-to-right display, runs of digits and Latin letters keeping their reading order.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // How many presentation forms each letter from U+0621 to U+064A has, in the order of the
        // Arabic Presentation Forms-B block (U+FE80 on): 1 = never joins, 2 = joins the letter before only,
        // 4 = joins both sides; 0 = not a letter with forms (U+063B to U+0640).
        private const string formCounts = "122224242444442222444444440000004444444224";
        private static readonly Dictionary<char, int> firstForm = new Dictionary<char, int>();
        private static readonly Dictionary<char, char> lamAlef = new Dictionary<char, char>
        {
            { '\u0622', '\uFEF5' }, { '\u0623', '\uFEF7' }, { '\u0625', '\uFEF9' }, { '\u0627', '\uFEFB' }
        };

        static ArabicFixer()
        {
            int form = 0xFE80;
            for (int i = 0; i < formCounts.Length; i++)
            {
                int count = formCounts[i] - '0';
                if (count > 0)
                    firstForm[(char)(0x0621 + i)] = form;
                form += count;
            }
        }

        public static string Fix(string text)
        {
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
                lines[i] = FixLine(lines[i]);
            return string.Join("\n", lines);
        }

        private static int Forms(char c)
        {
            return firstForm.ContainsKey(c) ? formCounts[c - 0x0621] - '0' : 0;
        }

        private static bool IsTransparent(char c)
        {
            return c >= '\u064B' && c <= '\u0652';
        }

        private static bool JoinsNext(char c)
        {
            return Forms(c) == 4 || c == '\u0640';
        }

        private static bool JoinsPrevious(char c)
        {
            return Forms(c) >= 2 || c == '\u0640';
        }

        private static char Neighbour(string line, int i, int step)
        {
            for (i += step; i >= 0 && i < line.Length; i += step)
                if (!IsTransparent(line[i]))
                    return line[i];
            return ' ';
        }

        private static string FixLine(string line)
        {
            bool arabic = false;
            foreach (char c in line)
                arabic |= Forms(c) > 0;
            if (!arabic)
                return line;

            var shaped = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                int forms = Forms(c);
                if (forms == 0)
                {
                    shaped.Append(c);
                    continue;
                }
                bool joinBefore = forms > 1 && JoinsNext(Neighbour(line, i, -1));
                char next = Neighbour(line, i, 1);
                if (c == '\u0644' && lamAlef.ContainsKey(next))
                {
                    shaped.Append((char)(lamAlef[next] + (joinBefore ? 1 : 0)));
                    i = line.IndexOf(next, i + 1);
                    continue;
                }
                bool joinAfter = forms == 4 && JoinsPrevious(next);
                int form = joinBefore ? (joinAfter ? 3 : 1) : (joinAfter ? 2 : 0);
                shaped.Append((char)(firstForm[c] + form));
            }
            return Reverse(shaped.ToString());
        }

        private static bool KeepsOrder(char c)
        {
            return char.IsDigit(c) || (char.IsLetter(c) && c < '\u0600');
        }

        private static string Reverse(string line)
        {
            var result = new StringBuilder();
            int end = line.Length;
            while (end > 0)
            {
                int start = end - 1;
                if (KeepsOrder(line[start]))
                    while (start > 0 && KeepsOrder(line[start - 1]))
                        start--;
                result.Append(line, start, end - start);
                end = start;
            }
            return result.ToString();
        }
    }
}
