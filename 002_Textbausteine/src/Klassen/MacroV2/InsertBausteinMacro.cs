/*
 * Resolves an InsertBaustein macro to the stored text block named by its second parameter. It
 * returns that block as plain text or as RTF, whichever matches the surrounding document. The
 * constructor records whether the full text is RTF and, only then, where this occurrence sits in
 * the rendered text. Output picks the format from that flag.
 */
using System;
using System.Windows.Forms;
using Textbausteine.Klassen.MacroBasic;
using Textbausteine.Model.XML;

namespace Textbausteine.Klassen.MacroV2
{
    public class InsertBausteinMacro : MacroBasic.MacroBasic
    {
        public static string Description = "InsertBaustein:Bausteinname";  //nur für  Dokumentierung der vorhandenen Makros
        public override MacroTypes MacroType { get; } = MacroTypes.InsertBaustein;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Second;
        private string InitString;
        public bool kzRtfParentText;
        public int PositionInRTF;
        public InsertBausteinMacro(string macroText, int macroPosition, string gesamtText) : base(macroText,
            macroPosition)
        {
            HasEditorForm = true;
            kzRtfParentText = Tools.IsRtfFormat(gesamtText);
            if (kzRtfParentText == false)
                return;
            // PositionInRTF stays 0 when the parent text is plain.
            PositionInRTF = GetPositionsNummerInRtf(macroText, macroPosition, gesamtText);
        }


        /// <summary>
        /// Counts how often macroText occurs in the raw text up to just past this occurrence. It
        /// then repeats a case-sensitive Find in the rendered RTF that many times, so two hits
        /// return the start of the second rendered match and zero hits return -1.
        /// </summary>
        private static int GetPositionsNummerInRtf(string macroText, int macroPosition, string gesamtText)
        {
            //PositionInRTF
            var textBisMakro = gesamtText.Substring(0, macroPosition + macroText.Length + 2);
            var Anzahl = textBisMakro.Split(new string[] {macroText}, StringSplitOptions.None).Length-1; //muß immer existieren
            var LFind = -1;
            var rtfFind = new RichTextBox() {Rtf = gesamtText};
            for (int FIdx = 0; FIdx < Anzahl; FIdx++)
            {
                LFind = rtfFind.Find(macroText, LFind + 1, RichTextBoxFinds.MatchCase);
            }
            rtfFind.Dispose();

            return LFind;
        }

        public override string Output()
        {
            // Exactly two parameters are required, and the block name is the second; any other
            // count outputs nothing.
            if (Parameters.Count != 2)
            {
                return "";
            }

            var baustein = MvModel.HoleBausteinVonText(Parameters[1]);
            if (baustein == null)
                return "";

            // Plain blocks are returned unchanged. RTF blocks go through a RichTextBox, which
            // gives plain Text for a plain parent or the fully selected SelectedRtf for an RTF
            // parent.
            if (baustein.Rtfformat == false)
                return baustein.beschreibung;
            else
            {
                if (kzRtfParentText == false)
                {
                    using (var rtf = new RichTextBox() {Rtf = baustein.beschreibung})
                        return rtf.Text;
                }
                else
                {
                    using (var rtf = new RichTextBox() {Rtf = baustein.beschreibung})
                    {
                        rtf.Select(0, rtf.TextLength);
                        return rtf.SelectedRtf;
                    }
                }
            }
        }

        public override bool Valid()
        {
            return Parameters.Count == 2;
        }
    }
}
