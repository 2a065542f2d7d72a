using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Textbausteine.Klassen.MacroBasic
{
    /// <summary>
    /// A placeholder found in a snippet text. MacroText is the text between the delimiters, e.g.
    /// "Datum -Format=dd.MM.yyyy" or "InsertBaustein:Gruss"; MacroPosition is the 1-based position
    /// in the text that the parser gives it (for {#...} that of the opening brace).
    /// </summary>
    public abstract class MacroBasic
    {
        /// <summary>
        /// " -Name value" or "-Name=value"; a value in single or double quotes may hold " -", an
        /// unquoted one runs up to the next " -Name".
        /// </summary>
        private static readonly Regex ArgumentPattern =
            new Regex(@"(?:^|\s)-(?<name>\w+)(?:(?:=|\s+)(?<value>'[^']*'|""[^""]*""|(?!-\w)(?:(?!\s-\w).)*))?");

        protected MacroBasic(string macroText, int macroPosition)
        {
            MacroText = macroText;
            MacroPosition = macroPosition;
            Name = Regex.Match(macroText, @"^\w*").Value;
            Parameters = macroText.Split(':').ToList();
            Arguments = ArgumentPattern.Matches(macroText).Cast<Match>()
                .Select(m => new Argument
                {
                    Name = m.Groups["name"].Value,
                    Value = m.Groups["value"].Success ? m.Groups["value"].Value.Trim().Trim('\'', '"') : null
                }).ToList();
        }

        /// <summary>
        /// gesamtText, the whole snippet text, is read by the placeholders that need it.
        /// </summary>
        protected MacroBasic(string macroText, int macroPosition, string gesamtText) : this(macroText, macroPosition)
        {
        }

        public string MacroText { get; set; }
        public int MacroPosition { get; set; }
        public string Name { get; set; }
        public List<string> Parameters { get; set; }
        public List<Argument> Arguments { get; set; }
        public bool HasEditorForm { get; set; }

        /// <summary>
        /// Set when Output holds placeholders of its own, so the text is expanded once more.
        /// </summary>
        public bool HasMacro { get; set; }

        public abstract MacroTypes MacroType { get; }
        public abstract MacroPriority MacroPriority { get; }

        public virtual string Output()
        {
            return string.Empty;
        }

        public virtual bool Valid()
        {
            return true;
        }

        /// <summary>
        /// The values to ask the user for; null when there is nothing to ask.
        /// </summary>
        public virtual ResultVariables Process()
        {
            return null;
        }

        public virtual void ProcessVariables(List<ResultVariables> lVariables)
        {
        }
    }
}
