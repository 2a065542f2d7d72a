using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Forms.InputDynV2
{
    /// <summary>
    /// What the placeholder editor returns; the subclass matches the placeholder type.
    /// ToMacroText gives it back as the text between "{#" and "}" that the parser reads.
    /// </summary>
    public abstract class EditorResult
    {
        public abstract string ToMacroText(MacroTypes macroType);
    }

    /// <summary>Datum and Zeit: the format.</summary>
    public class EditorResultFormat : EditorResult
    {
        public string Format { get; set; }

        public override string ToMacroText(MacroTypes macroType)
        {
            return string.IsNullOrEmpty(Format) ? macroType.ToString() : macroType + " -Format=" + Format;
        }
    }

    /// <summary>InsertVariable, InsertBaustein, Knoten, InputBox: the one parameter.</summary>
    public class EditorResultSimple : EditorResult
    {
        public string StringParameter { get; set; }

        public override string ToMacroText(MacroTypes macroType)
        {
            return macroType + ":" + StringParameter;
        }
    }

    public class EditorResultWenn : EditorResult
    {
        public override string ToMacroText(MacroTypes macroType)
        {
            return "Wenn " + WennFirst + "==" + WennSecond + " #Dann '" + WennDann + "' #Sonst '" + WennSonst + "'";
        }

        public string WennFirst { get; set; }
        public string WennSecond { get; set; }
        public string WennDann { get; set; }
        public string WennSonst { get; set; }
    }

    public class EditorResultInputForm : EditorResult
    {
        /// <summary>
        /// Beschreibung and the option texts come quoted from the editor; an option without a
        /// value is left out.
        /// </summary>
        public override string ToMacroText(MacroTypes macroType)
        {
            var text = "InputForm -Typ " + Typ + " -Variable " + Variable + " -Beschreibung " + Beschreibung
                       + " -Erstbelegung " + Erstbelegung + (string.IsNullOrEmpty(Format) ? "" : " -Format " + Format);
            var optionen = new[] { Option1, Option2, Option3, Option4 };
            var texte = new[] { Option1Text, Option2Text, Option3Text, Option4Text };
            for (var i = 0; i < 4; i++)
                if (!string.IsNullOrEmpty(optionen[i])) text += " -Option" + (i + 1) + " " + optionen[i] + " -Option" + (i + 1) + "Text " + texte[i];
            return text;
        }

        public string Format { get; set; }
        public string Typ { get; set; }
        public string Beschreibung { get; set; }
        public string Erstbelegung { get; set; }
        public string Variable { get; set; }
        public string Option1 { get; set; }
        public string Option1Text { get; set; }
        public string Option2 { get; set; }
        public string Option2Text { get; set; }
        public string Option3 { get; set; }
        public string Option3Text { get; set; }
        public string Option4 { get; set; }
        public string Option4Text { get; set; }
    }
}
