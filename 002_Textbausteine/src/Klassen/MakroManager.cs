/*
 * Finds placeholders of the form #Name...# in text, turns each into a macro object and replaces
 * the placeholder with that object's output. TextMakrosEinfuegen first splices in inserted text
 * blocks until none remain. It then lets every macro state its input needs, shows one dialog for
 * all of them and hands the answers back. Finally it replaces the placeholders from last to first.
 * When an output still carries macros, it runs again on the new text, and static counters cap both
 * recursions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Textbausteine.Klassen.MacroBasic;
using Textbausteine.Klassen.MacroV1;
// These placeholders read the same in the #Name:...# form, so V1 uses the V2 classes.
using InputBoxMacro = Textbausteine.Klassen.MacroV2.InputBoxMacro;
using InputFormMacro = Textbausteine.Klassen.MacroV2.InputFormMacro;
using InsertBausteinMacro = Textbausteine.Klassen.MacroV2.InsertBausteinMacro;

namespace Textbausteine.Klassen
{
    public abstract class MakroManager
    {
        public MakroManager Instance { get; set; }
        public abstract List<MacroBasic.MacroBasic> BuildMacrosFromText(IncludeRequest request);
        public abstract IncludeRequest TextMakrosEinfuegen(IncludeRequest request);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        public bool IsRtfFormat(string text)
        {
            // Leading whitespace is ignored and the comparison is ordinal; text must not be null.
            return text.TrimStart().StartsWith("{\\rtf1", StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns true only when the foreground window belongs to this process. With no foreground
        /// window it returns false without looking up a process ID.
        /// </summary>
        public bool ApplicationIsActivated()
        {
            var activatedHandle = GetForegroundWindow();
            if (activatedHandle == IntPtr.Zero)
            {
                return false; // No window is currently activated
            }

            var procId = System.Diagnostics.Process.GetCurrentProcess().Id;
            int activeProcId;
            GetWindowThreadProcessId(activatedHandle, out activeProcId);

            return activeProcId == procId;
        }
    }


    /// <summary>
    /// Carries the text through the expansion; TextMakrosEinfuegen rewrites Text in place and
    /// returns the same object.
    /// </summary>
    public class IncludeRequest
    {
        public string Text;
        public int CountBackshlash;
        public bool FormatRTF;
        public int GoToCursor = 0;
    }


    public class MakroManagerV1 : MakroManager
    {
        private static MakroManager _instance;
        /// <summary>
        /// Creates one shared MakroManagerV1 on first read. The property hides the base Instance
        /// rather than overriding it, so a MakroManager reference sees the base property.
        /// </summary>
        public MakroManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new MakroManagerV1();
                return _instance;
            }
        }

        /// <summary>
        /// Static, so the limit counts nested passes across all instances. It is raised before each
        /// recursive call and lowered after it.
        /// </summary>
        private static int ProcessMacroRecursionDeep = 0;
        public override IncludeRequest TextMakrosEinfuegen(IncludeRequest request)
        {

            var lMacros = BuildMacrosFromText(request);

            var resultVariables = new List<ResultVariables>();
            // Reset on every pass, so each pass gets its own allowance for nested text blocks.
            ProcessInsertBausteinMacroRecursionDeep = 0;
            lMacros = ProcessInsertBausteinMacro(ref request,lMacros);
            foreach (var lMacro in lMacros)
            {
                var result = lMacro.Process();
                if (result != null) resultVariables.Add(result);
            }

            // The dialog opens only when at least one macro asked for input, and it shows all
            // requests in one modal form.
            if (resultVariables.Any())
            {
                var form = new Forms.InputDynV1.InputboxDyn();
                form.InitForm(resultVariables);
                form.Activate();
                form.Focus();
                form.ShowDialog();

                form.Close();
                form.Dispose();
            }

            // Every macro gets the full list, even an empty one when no dialog was shown.
            foreach (var lMacro in lMacros)
            {
                lMacro.ProcessVariables(resultVariables);
            }

            //Texte füllen
            lMacros.Reverse();
            // Working from the last placeholder to the first keeps the positions of earlier
            // placeholders valid while each replacement changes the text length.
            foreach (var lMacro in lMacros)
            {
                var lMacroOutput = lMacro.Output();
                // MacroPosition - 1 is the opening '#', and MacroText.Length + 2 covers the text
                // and both '#' signs. For "ab#Datum#cd" with MacroText "Datum" at position 3, the
                // seven characters "#Datum#" starting at index 2 are replaced.
                request.Text = request.Text
                    .Remove(lMacro.MacroPosition - 1, lMacro.MacroText.Length + 2)
                    .Insert(lMacro.MacroPosition - 1, lMacroOutput);
            }
            // Further passes run only while some output reports HasMacro; with the counter
            // starting at 0, there are at most ten passes after the first.
            if (ProcessMacroRecursionDeep < 10)
            {
                if (lMacros.Any(c => c.HasMacro))
                {
                    ProcessMacroRecursionDeep++;
                    request = TextMakrosEinfuegen(request);
                    ProcessMacroRecursionDeep--;
                }
            }

            return request;
        }

        private static int ProcessInsertBausteinMacroRecursionDeep = 0;

        /// <summary>
        /// Replaces every InsertBaustein placeholder with its output, working from last to first.
        /// It then reparses the whole text, because all positions have shifted, and repeats while
        /// the inserted text holds more such placeholders. Returns the macro list of the final
        /// text.
        /// </summary>
        private List<MacroBasic.MacroBasic> ProcessInsertBausteinMacro(ref IncludeRequest request, List<MacroBasic.MacroBasic> lMacros, bool rtfformat = false)
        {
            if (lMacros.Any(c => c is InsertBausteinMacro))
            {
                lMacros.Reverse(); //da die position geändert wird von unten nach oben abarbeiten
                foreach (var lMacro in lMacros.Where(c => c is InsertBausteinMacro))
                {
                    string insMacroText = lMacro.Output();
                    // RTF inserted into plain text is reduced to plain text through a RichTextBox.
                    // RTF inserted into RTF is reloaded and taken as the SelectedRtf of the whole
                    // content. Plain text is inserted unchanged.
                    if (IsRtfFormat(insMacroText) && !IsRtfFormat(request.Text))
                    {
                        var rtb = new RichTextBox() { Rtf = insMacroText };
                        insMacroText = rtb.Text;
                        rtb.Dispose();
                    }
                    else if (IsRtfFormat(insMacroText) && IsRtfFormat(request.Text))
                    {
                        var rtb = new RichTextBox() { Rtf = insMacroText };
                        rtb.SelectAll();
                        insMacroText = rtb.SelectedRtf;
                        rtb.Dispose();
                    }
                    request.Text = request.Text.Remove(lMacro.MacroPosition - 1, lMacro.MacroText.Length + 2).Insert(lMacro.MacroPosition - 1, insMacroText);
                }
                lMacros = BuildMacrosFromText(request);
                if (lMacros.Any(c => c is InsertBausteinMacro))
                {
                    // The counter rises before the check, so nested calls run at levels 1 to 9.
                    // The returned list may then still hold InsertBaustein macros, which the
                    // caller processes like any other macro.
                    ProcessInsertBausteinMacroRecursionDeep++;
                    if (ProcessInsertBausteinMacroRecursionDeep < 10) lMacros = ProcessInsertBausteinMacro(ref request, lMacros);
                    ProcessInsertBausteinMacroRecursionDeep--;
                }
            }
            return lMacros;
        }

        public override List<MacroBasic.MacroBasic> BuildMacrosFromText(IncludeRequest request)
        {
            string inputtext = request.Text;
            // Element 0, the text before the first '#', is skipped. Every later element is tried
            // as a placeholder, including the plain text between two placeholders.
            string[] lineAfterSplit = inputtext.Split(new[] { '#' });
            var lMacros = new List<MacroBasic.MacroBasic>();
            int pos = 0;
            string[] macroNames = Enum.GetNames(typeof(MacroTypes));
            foreach (string item in lineAfterSplit)
            {
                if (pos == 0)
                {
                    // pos is the index of each element's first character, one past its opening
                    // '#'; in "ab#Datum#cd", Datum gets 3.
                    pos = pos + item.Length + 1;
                    continue;
                }
                // The first name in Enum.GetNames order that the element starts with, ignoring
                // case, decides the type. Anything after the name stays in item.
                var macroName = macroNames.FirstOrDefault(i => item.ToLower().StartsWith(i.ToLower()));
                if (macroName == MacroTypes.Datum.ToString())
                {
                    lMacros.Add(new DatumMacro(item, pos));
                }
                else if (macroName == MacroTypes.Zeit.ToString())
                {
                    lMacros.Add(new TimeMacro(item, pos));
                }
                else if (macroName == MacroTypes.Tab.ToString())
                {
                    lMacros.Add(new TabMacro(item, pos));
                }
                else if (macroName == MacroTypes.InputBox.ToString())
                {
                    lMacros.Add(new InputBoxMacro(item, pos));
                }
                else if (macroName == MacroTypes.Knoten.ToString())
                {
                    lMacros.Add(new KnotenMacro(item, pos));
                }
                else if (macroName == MacroTypes.InsertBaustein.ToString())
                {
                    lMacros.Add(new InsertBausteinMacro(item, pos, inputtext));
                }
                else if (macroName == MacroTypes.InputForm.ToString())
                {
                    lMacros.Add(new InputFormMacro(item, pos));
                }
                else if (macroName == MacroTypes.Wenn.ToString())
                {
                    lMacros.Add(new WennMacro(item, pos));
                }
                else if (macroName == MacroTypes.InsertVariable.ToString())
                {
                    lMacros.Add(new InsertVariableMacro(item, pos));
                }
                // Elements that match no name add nothing, but they still advance pos by their
                // length plus the following '#'.
                pos = pos + item.Length + 1;
            }

            lMacros.RemoveAll(i => !i.Valid());

            return lMacros;
        }

        /// <summary>
        /// Parses the braced form {#Name...}. Regex.Split keeps the delimiters because the pattern
        /// is captured, so "a{#Datum}b" becomes a, {#, Datum, }, b, and a sliding window of three
        /// elements finds each {# item } triple.
        /// </summary>
        public List<MacroBasic.MacroBasic> BuildMacrosFromTextNeu(string inputtext)
        {
            string splitPattern = "({#|})";
            string[] lineAfterSplit = Regex.Split(inputtext, splitPattern);
            var lMacros = new List<MacroBasic.MacroBasic>();
            int pos = 1;
            string[] macroNames = Enum.GetNames(typeof(MacroTypes));
            for (int i = 2; i < lineAfterSplit.Length; i++)
            {
                string anfang = lineAfterSplit[i - 2];
                string item = lineAfterSplit[i - 1];
                string ende = lineAfterSplit[i];
                if (anfang == "{#" && ende == "}")
                {
                    var macroName = macroNames.FirstOrDefault(it => item.ToLower().StartsWith(it.ToLower()));
                    if (macroName == MacroTypes.Datum.ToString())
                    {
                        lMacros.Add(new DatumMacro(item, pos));
                    }
                    else if (macroName == MacroTypes.Zeit.ToString())
                    {
                        lMacros.Add(new TimeMacro(item, pos));
                    }
                    else if (macroName == MacroTypes.Tab.ToString())
                    {
                        lMacros.Add(new TabMacro(item, pos));
                    }
                    else if (macroName == MacroTypes.InputBox.ToString())
                    {
                        lMacros.Add(new InputBoxMacro(item, pos));
                    }
                    else if (macroName == MacroTypes.Knoten.ToString())
                    {
                        lMacros.Add(new KnotenMacro(item, pos));
                    }
                    else if (macroName == MacroTypes.InsertBaustein.ToString())
                    {
                        lMacros.Add(new InsertBausteinMacro(item, pos, inputtext));
                    }
                    else if (macroName == MacroTypes.InputForm.ToString())
                    {
                        lMacros.Add(new InputFormMacro(item, pos));
                    }
                    else if (macroName == MacroTypes.Wenn.ToString())
                    {
                        lMacros.Add(new WennMacro(item, pos));
                    }
                    else if (macroName == MacroTypes.InsertVariable.ToString())
                    {
                        lMacros.Add(new InsertVariableMacro(item, pos));
                    }
                }
                // pos is one plus the length of everything before anfang, so in "a{#Datum}b" the
                // Datum macro gets 2, the 1-based position of its '{'.
                pos = pos + anfang.Length;
            }
            lMacros.RemoveAll(i => !i.Valid());
            return lMacros;
        }

    }
}
