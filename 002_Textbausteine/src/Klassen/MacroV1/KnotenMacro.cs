using System;
using System.Linq;
using Textbausteine.Klassen.MacroBasic;
using Textbausteine.Model.XML;

namespace Textbausteine.Klassen.MacroV1
{
    /// <summary>
    /// Die MacroKlasse #knoten#Zitate# gibt einen zufällig ausgewählten Eintrag im Baum der genannten Knoten als Ausdruck wieder. Für die zufällige 
    /// Auswahl werden die enthalten Blätter (Bausteine) gezählt. Im 2. Parameter Übergebene Knoten MUSSeN fertige Textbausteine sein.
    /// Beispiel 1: #Knoten:Zitate#
    /// Beispiel 2: #Knoten:Absagen\Personal_und_Verwaltung#
    /// </summary>
    public class KnotenMacro : MacroBasic.MacroBasic
    {
        public static string Description = "#Knoten:Zitate#";
        public override MacroTypes MacroType { get; } = MacroTypes.Knoten;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public KnotenMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {
        }

        /// <summary>
        /// Es wird als Ausdruck ein zufällig ausgewählter Textbaustein aus den in den Makroparametern genannten Knoten zurückgegeben
        /// </summary>
        /// <returns></returns>
        public override string Output()
        {
            if (Parameters.Count == 2)
            {
                Baustein b = MvModel.HoleBausteinVonText(Parameters[1]);
                // An unknown node path yields empty text rather than an error.
                if (b == null) return "";
                if (b.Bausteine.Any())
                {
                    var anzahl = b.Bausteine.Count;
                    // A new Random per call is seeded from the clock, so calls in quick succession
                    // can pick the same entry.
                    var rand = new Random();
                    // Scales a value in 0..999 onto 0..anzahl-1 with integer division, so the
                    // index stays in range. Example: 999 * 3 / 1000 = 2.
                    var nr = (rand.Next(0, 1000) * anzahl) / 1000;
                    return b.Bausteine[nr].beschreibung;
                }
            }
            return "";
        }

        /// <summary>
        /// Test auf richtige Parameteranzahl
        /// </summary>
        /// <returns></returns>
        public override bool Valid()
        {
            // Checks the colon count on the raw text, not Parameters, so a path containing a colon
            // makes the macro invalid.
            return MacroText.Split(':').Length == 2;
        }
    }
}
