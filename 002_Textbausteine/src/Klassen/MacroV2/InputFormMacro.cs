using System;
using System.Linq;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    /// <summary>
    /// Bei der Macroklasse #inputform# wird ein Dialog geöffnet. Im Textbaustein wird dem Aufruf der Eingabe zur Eingabe aufgefordert.
    /// </summary>
    public class InputFormMacro : MacroBasic.MacroBasic
    {
        public static string DescriptionText = "InputForm -Typ Text -Variable $VariblenName -Beschreibung 'Bitte eigeben' -Erstbelegung 'Hier eigeben'";
        public static string DescriptionRadio = "InputForm -Typ Radio -Variable $Anrede -Beschreibung 'Bitte wählen' -Erstbelegung Herr -Option1 Herr -Option1Text 'Anrede Herr' -Option2 Frau -Option2Text 'Anrede Frau'";
        public static string DescriptionDatepicker = "InputForm -Typ -Variable $Datum Datepicker -Beschreibung 'Datum eingeben:' -Format dd.MM.yyyy -Erstbelegung 1.1.2016";
        public static string DescriptionCheckbox = "InputForm -Typ Check -Variable $Check -Beschreibung 'Option eingeben:' -Erstbelegung wahr";
        private string VariableName;
        private string InitStringGuid;
        private GuidTypes GuidType;

        public override MacroTypes MacroType { get; } = MacroTypes.InputForm;
        /// <summary>
        /// InitVariable priority: it only declares a variable to be filled in. Its value reaches
        /// InsertVariable and Wenn through ResultVariables.
        /// </summary>
        public override MacroPriority MacroPriority { get; } = MacroPriority.InitVariable;

        public InputFormMacro(string macroText, int macroPosition, string gesamtText)
            : base(macroText, macroPosition, gesamtText)
        {
            HasEditorForm = true;
        }

        public InputFormMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
            HasEditorForm = true;
        }

        /// <summary>
        /// Da der Rückgabewert der Variablen in ReuslteVariables vergeben und dann gesetzt wird, ist hier ein Leerstring zurückzugeben 
        /// wegen der VariblenSemaphors
        /// </summary>
        /// <returns></returns>
        public override string Output()
        {
            // The value is inserted by other macros, so the command itself leaves no text.
            return string.Empty;
        }

        public override bool Valid()
        {
            // Exactly one Typ and exactly one Variable argument are required, which also keeps the
            // SingleOrDefault calls in Process from throwing.
            if (Arguments.Count(c => c.Name == "Typ") != 1) return false;
            if (Arguments.Count(c => c.Name == "Variable") != 1) return false;
            return true;
        }

        /// <summary>
        /// Für das Ergebnisfenster wird das Macro, der Name der Variablen und der Guid zurückgegeben. Des Weiteren für den 
        /// GuidTyp die id des gewünschten TemplateGuiDs. Der StandardGuid ist Text bei keiner Typzuweisung.
        /// </summary>
        /// <returns></returns>
        public override ResultVariables Process()
        {
            VariableName = Arguments.SingleOrDefault(c => c.Name == "Variable")?.Value ?? "";
            // The whole macro text is passed on so the dialog can read the remaining arguments.
            InitStringGuid = MacroText;
            var typ = Arguments.SingleOrDefault(c => c.Name == "Typ")?.Value ??  GuidTypes.Text.ToString();
            // Unknown type names fall back to Text. Enum.IsDefined is case-sensitive, so "text"
            // also falls back.
            GuidType = Enum.IsDefined(typeof(GuidTypes), typ) ? (GuidTypes)Enum.Parse(typeof(GuidTypes), typ) : GuidTypes.Text;
            return new ResultVariables { VariableName = VariableName, GuidType = GuidType, InitStringGuid = InitStringGuid, Arguments = Arguments};
        }
    }
}
