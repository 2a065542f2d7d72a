/*
 * Checks how the macro parser turns snippet text into placeholder records: which ones are kept,
 * where each one starts, and how its parameters and arguments are split, for both plain text and
 * RTF.
 */
using System.Linq;
using Textbausteine.Klassen;
using Xunit;

namespace Textbausteine.Tests
{
    public class MacroParserTest
    {
        [Fact]
        public void PlaceholdersGetPositionParametersAndQuotedArgumentsUnknownAndInvalidDropped()
        {
            // Unbekannt has an unknown name and Tab takes no parameter, so both are expected to be
            // dropped. The quoted description contains " -Herr", which must stay inside its value.
            var text = "Ort, {#Datum -Format=dd.MM.yyyy} und {#InputForm -Typ Radio -Variable $Anrede -Beschreibung 'Bitte wählen: -Herr' -Option1 Herr}"
                       + "{#Unbekannt}{#Tab:x}{#InsertBaustein:Gruss}";
            var macros = new MakroManagerV2().Instance.BuildMacrosFromText(new IncludeRequest { Text = text });

            Assert.Equal(new[] { "Datum", "InputForm", "InsertBaustein" }, macros.Select(m => m.Name));
            // Positions are one-based offsets of the opening brace: "Ort, " is five characters
            // long, so Datum's brace at index 5 gives position 6.
            Assert.Equal(new[] { 6, 38, text.IndexOf("{#InsertBaustein") + 1 }, macros.Select(m => m.MacroPosition));
            Assert.Equal("dd.MM.yyyy", macros[0].Arguments.Single(a => a.Name == "Format").Value);
            Assert.Equal(new[] { "Typ:Radio", "Variable:$Anrede", "Beschreibung:Bitte wählen: -Herr", "Option1:Herr" },
                macros[1].Arguments.Select(a => a.Name + ":" + a.Value));
            Assert.Equal(new[] { "InsertBaustein", "Gruss" }, macros[2].Parameters);
        }

        [Fact]
        public void RtfPositionsCountThePlainText()
        {
            // RTF control words don't count: the plain text is "Abc{#Tab}", so the brace at index
            // 3 gives position 4.
            var rtf = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 Ab{\b c}\{#Tab\}\par}";
            var macros = new MakroManagerV2().Instance.BuildMacrosFromText(new IncludeRequest { Text = rtf, FormatRTF = true });
            Assert.Equal(4, macros.Single().MacroPosition);
        }
    }
}
