/*
 * Finds {#Name} placeholders in a text block, turns each into a macro object and replaces it with
 * that macro's output. TextMakrosEinfuegen drives the run. It builds the list with
 * BuildMacrosFromText and first expands InsertBaustein placeholders through
 * ProcessInsertBausteinMacro. It then collects ResultVariables from each macro's Process and, if
 * there are any, shows a modal InputboxDyn before handing all results to every macro's
 * ProcessVariables. Replacement runs from the last placeholder to the first so the positions of
 * those still waiting stay valid. Two static depth counters stop the re-scans for placeholders
 * that the replacements produce after a fixed number of nested passes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NLog;
using Textbausteine.Forms;
using Textbausteine.Forms.InputDynV2;
using Textbausteine.Klassen.MacroBasic;
using Textbausteine.Klassen.MacroV2;
using Textbausteine.Model;
using Textbausteine.Model.Treeview;
using Textbausteine.Model.XML;

namespace Textbausteine.Klassen
{
    public class MakroManagerV2 : MakroManager
    {
        private static NLog.Logger Log = LogManager.GetCurrentClassLogger();

        internal const int SW_MAXIMIZE = 3;

        internal static readonly IntPtr InvalidHandleValue = IntPtr.Zero;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr handle, out Int32 processId);

        /// <summary>
        /// Returns the handle of the window that currently has focus; TextMakrosEinfuegen saves it
        /// before showing its dialog so it can switch back afterwards.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("User32")]
        private static extern int SetForegroundWindow(IntPtr hwnd);

        /// <summary>
        /// bringt window in vordergrund
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        private static MakroManager _instance;
        /// <summary>
        /// Although Instance is an instance property, the object lives in a static field, so every
        /// MakroManagerV2 hands out the same one, created on first access.
        /// </summary>
        public MakroManager Instance => _instance ?? (_instance = new MakroManagerV2());

        /// <summary>
        /// Depth counter for the re-run at the end of TextMakrosEinfuegen; being static, it is
        /// shared by all instances and calls. It is raised before and lowered after each nested
        /// call, and a re-run starts only while it is below 10.
        /// </summary>
        private static int ProcessMacroRecursionDeep = 0;

        /// <summary>
        /// Verarbeitet das Includeinsert baustein Makro
        /// </summary>
        public override IncludeRequest TextMakrosEinfuegen(IncludeRequest request)
        {
            List<MacroBasic.MacroBasic> macros = this.BuildMacrosFromText(request);
            List<ResultVariables> res = new List<ResultVariables>();
            
            // Reset so a previous run's count cannot cut the InsertBaustein nesting short. The
            // expansion returns a freshly scanned list whose positions match the text after
            // insertion, which is why macros is reassigned.
            ProcessInsertBausteinMacroRecursionDeep = 0;
            macros = ProcessInsertBausteinMacro(ref request, macros);
            foreach (MacroBasic.MacroBasic macroBasic in macros)
            {
                // A null result is skipped; the non-null ones become the dialog's fields and the
                // shared result list.
                ResultVariables resultVariables = macroBasic.Process();
                if (resultVariables != null) res.Add(resultVariables);
            }

            if (res.Any())
            {
                InputboxDyn dialog = new InputboxDyn();
                dialog.InitForm(res);


                // The window in front is remembered before the dialog takes focus so it can be
                // restored afterwards. Both switches depend on the ActiveForeground setting, and
                // MainWindowHandle is zero when the process has no main window, in which case no
                // switch is made.
                var activeWindow = GetForegroundWindow();
                Process process = Process.GetCurrentProcess();
                IntPtr mainWindow = process.MainWindowHandle;
                if (mainWindow != IntPtr.Zero && V.MEinstellungen.HoleEinstell<bool>(Einstellung.ActiveForeground))
                {
                    SetForegroundWindow(mainWindow);
                }

                dialog.Activate();
                dialog.Focus();
                dialog.ShowDialog();

                // ShowDialog blocks until the dialog closes, and a form shown that way is not
                // disposed on closing, hence the explicit Close and Dispose.
                dialog.Close();
                dialog.Dispose();

                if (activeWindow != IntPtr.Zero && V.MEinstellungen.HoleEinstell<bool>(Einstellung.ActiveForeground))
                    SetForegroundWindow(activeWindow);
            }


            foreach (MacroBasic.MacroBasic macroBasic in macros)
            {
                // Each macro receives the full result list, not only its own entry.
                macroBasic.ProcessVariables(res);
            }

            // The list is in ascending position order, so replacing from the end leaves earlier
            // positions unchanged. Example: in "A{#Tab}B{#Datum}" the placeholders sit at 1-based
            // 2 and 9. Remove(8, 8) takes out "{#Datum}" first, then Remove(1, 6) takes out
            // "{#Tab}"; the other order would shift Datum's start.
            macros.Reverse();
            int newGoToCursorposition = 0;
            bool isRtfFormat = false;
            // The format is decided once, from the text before any replacement, and applies to
            // every macro in the loop.
            if (macros.Any()) isRtfFormat = request.Text.IsRtfFormat();
            foreach (MacroBasic.MacroBasic macroBasic in macros)
            {
                var newText = macroBasic.Output();

                if (isRtfFormat)
                {
                    var rtfhelper = new RichTextBox() {Rtf = request.Text};
                    // MacroPosition - 2 + 1 equals MacroPosition - 1, the 0-based start of "{#" in
                    // the control's plain text. The length covers the name plus three delimiter
                    // characters, so only the placeholder is replaced inside the RTF.
                    rtfhelper.Select(macroBasic.MacroPosition - "{#".Length + 1,
                        macroBasic.MacroText.Length + removeCharacters);
                    rtfhelper.SelectedText = newText;
                    request.Text = rtfhelper.Rtf;
                    rtfhelper.Dispose();
                }
                else
                {
                    // MacroPosition is 1-based, hence the -1; for "{#Datum}" with a 5-character
                    // MacroText, 5 + 3 = 8 characters are removed before the output is inserted at
                    // the same index.
                    request.Text = request.Text.Remove(macroBasic.MacroPosition - 1,
                            macroBasic.MacroText.Length + removeCharacters)
                        .Insert(macroBasic.MacroPosition - 1, newText);
                }


                // GoToCursor is stored as a negative distance from the text end. After this
                // replacement every placeholder behind the cursor is already done, so the tail
                // length is final while text before it may still change. Example: "Hi {#Cursor}
                // there" has the cursor at 4; if Output is empty the text becomes "Hi  there" (9
                // characters), and 4 - 9 - 1 = -6, the six characters of " there". The exact type
                // comparison ignores subclasses.
                if (macroBasic.GetType() == typeof(CursorMacro))
                {
                    if (isRtfFormat)
                    {
                        var rtfhelper = new RichTextBox() {Rtf = request.Text};
                        // For RTF the distance is measured on the control's plain text, not on the
                        // RTF markup.
                        newGoToCursorposition = macroBasic.MacroPosition - rtfhelper.Text.Length - 1;
                        rtfhelper.Dispose();
                    }
                    else
                        newGoToCursorposition = macroBasic.MacroPosition - request.Text.Length - 1;

                    request.GoToCursor = newGoToCursorposition;
                }
            }

            // Output can contain new placeholders, so when any macro reports HasMacro the whole
            // pipeline, including a dialog if results arise, runs again on the updated text.
            if (ProcessMacroRecursionDeep < 10)
            {
                if (macros.Any(c => c.HasMacro))
                {
                    ProcessMacroRecursionDeep++;
                    request = this.TextMakrosEinfuegen(request);
                    ProcessMacroRecursionDeep--;
                }
            }


            return request;
        }
        
        /// <summary>
        /// Shared static depth for nested InsertBaustein expansion. Because it is raised before the
        /// check against 10, at most nine nested calls follow the first one.
        /// </summary>
        private static int ProcessInsertBausteinMacroRecursionDeep = 0;
        /// <summary>
        /// Verarbeitet "eingebaute" InsertBaustein Makros
        /// </summary>
        private List<MacroBasic.MacroBasic> ProcessInsertBausteinMacro(ref IncludeRequest request, List<MacroBasic.MacroBasic> lMacros, bool rtfformat = false)
        {
            if (lMacros.Any(c => c is InsertBausteinMacro))
            {
                // Reversing puts the placeholders in descending order so each insertion leaves the
                // positions of earlier ones unchanged; Reverse works in place on the caller's
                // list.
                lMacros.Reverse();
                foreach (InsertBausteinMacro macroBasic in lMacros.Where(c => c is InsertBausteinMacro))
                {
                    var newText = macroBasic.Output();
                    // s1 tells whether the target is RTF and s2 whether the inserted text is. A
                    // plain target receives an RTF insert reduced to its plain text, while an RTF
                    // target takes RTF inserts as RTF and plain inserts as text.
                    var s1 = request.Text.IsRtfFormat();
                    var s2 = newText.IsRtfFormat();
                    if (s1 == false)
                    {
                        if (s2 == false)
                            request.Text = request.Text.Remove(macroBasic.MacroPosition - 1,
                                    macroBasic.MacroText.Length + removeCharacters)
                                .Insert(macroBasic.MacroPosition - 1, newText);

                        else if (s2 == true)
                        {
                            var helper = new RichTextBox() {Rtf = newText};
                            newText = helper.Text;
                            helper.Dispose();
                            request.Text = request.Text.Remove(macroBasic.MacroPosition - 1,
                                    macroBasic.MacroText.Length + removeCharacters)
                                .Insert(macroBasic.MacroPosition - 1, newText);
                        }
                    }
                    else //zieltex rtf 
                    {
                        if (s2 == true)
                        {
                            var helperi = new RichTextBox() {Rtf = newText};
                            helperi.SelectAll();
                            // Selecting everything and reading SelectedRtf gives the snippet in a
                            // form that SelectedRtf of the target control accepts.
                            newText = helperi.SelectedRtf;
                            helperi.Dispose();
                            var helper = new RichTextBox() {Rtf = request.Text};
                            helper.Select(macroBasic.MacroPosition - "{#".Length + 1,
                                macroBasic.MacroText.Length + removeCharacters);
                            helper.SelectedRtf = newText;
                            request.Text = helper.Rtf;
                            helper.Dispose();
                        }

                        else if (s2 == false)
                        {
                            var helper = new RichTextBox() {Rtf = request.Text};
                            helper.Select(macroBasic.MacroPosition - "{#".Length + 1,
                                macroBasic.MacroText.Length + removeCharacters);
                            helper.SelectedText = newText;
                            request.Text = helper.Rtf;
                            helper.Dispose();
                        }
                    }
                }


                // Rescanning is needed because inserted text may hold further placeholders and
                // every position after an insert has moved. The returned list is this scan or the
                // nested result, so the caller gets positions that fit the final text.
                lMacros = BuildMacrosFromText(request);
                if (lMacros.Any(c => c is InsertBausteinMacro))
                {
                   
                    ProcessInsertBausteinMacroRecursionDeep++;

                    if (ProcessInsertBausteinMacroRecursionDeep < 10)
                    {
                        // The nested call works on a copy that carries only Text and FormatRTF,
                        // and only Text is taken back. If the limit is reached, the remaining
                        // InsertBaustein entries stay in the returned list.
                        var helperrequest =new  IncludeRequest(){Text = string.Copy(request.Text), FormatRTF = request.FormatRTF};
                        lMacros = ProcessInsertBausteinMacro(ref helperrequest,lMacros);
                        request.Text = helperrequest.Text;
                    }

                    ProcessInsertBausteinMacroRecursionDeep--;
                }
            }


            return lMacros;
        }




        /// <summary>
        /// Characters the delimiters add around a name: 2 for "{#" plus 1 for "}", so 3.
        /// </summary>
        private int removeCharacters = "{#".Length + "}".Length;

        public override List<MacroBasic.MacroBasic> BuildMacrosFromText(IncludeRequest request)
        {
            string text = request.Text;
            string rawText = request.Text;
            // For RTF input the scan runs on the plain text, so positions count plain-text
            // characters; InsertBaustein, Wenn, Comment and Cursor macros still receive the
            // unconverted raw text.
            if (request.FormatRTF)
            {
                text = request.Text.RtfToText();

            }

            // The capturing group keeps the delimiters, so "Hallo {#Datum} x" splits to "Hallo ",
            // "{#", "Datum", "}", " x". Adjacent placeholders leave an empty piece between them,
            // so each placeholder shows up as three consecutive entries; with nested braces only
            // the innermost forms such a triple.
            string[] result = Regex.Split(text, "({#|})");

            List<MacroBasic.MacroBasic> aMacro = new List<MacroBasic.MacroBasic>();
			// iStart holds the 1-based position of the piece at i - 2 and grows by each piece's
			// length as the window moves. In the split above, "{#" is reached at 7, after the 6
			// characters of "Hallo ".
			int iStart = 1;
			var enumNames = Enum.GetNames(typeof(MacroTypes));
			for (int i = 2; i < result.Length; i++)
			{

				string anfang = result[i - 2];
				string name = result[i - 1];
				string ende = result[i];

				if (anfang == "{#" && ende == "}")
				{

                    // Case-insensitive prefix match against the MacroTypes names in declaration
                    // order, so text after the type name does not prevent a match. If one name is
                    // a prefix of another, the earlier-declared one wins. An unknown name gives
                    // null and adds nothing.
                    string match = enumNames.FirstOrDefault(it => name.ToLower().StartsWith(it.ToLower()));
                    if (match == MacroTypes.Datum.ToString())
						aMacro.Add(new DatumMacro(name, iStart, text));
                    else
                    if (match == MacroTypes.Zeit.ToString())
						aMacro.Add(new TimeMacro(name, iStart, text));
                    else
                    if (match == MacroTypes.Tab.ToString())
						aMacro.Add(new TabMacro(name, iStart, text));
                    else
                    if (match == MacroTypes.InputBox.ToString())
						aMacro.Add(new InputBoxMacro(name, iStart, text));
                    else
                    if (match == MacroTypes.Knoten.ToString())
						aMacro.Add(new KnotenMacro(name, iStart, text));
                    else
                    if (match == MacroTypes.InsertBaustein.ToString())
						aMacro.Add(new InsertBausteinMacro(name, iStart, rawText));
                    else
                    if (match == MacroTypes.InputForm.ToString())
						aMacro.Add(new InputFormMacro(name, iStart, text));
                    else
                    if (match == MacroTypes.Wenn.ToString())
						aMacro.Add(new WennMacro(name, iStart, rawText));
                    else
                    if (match == MacroTypes.InsertVariable.ToString())
						aMacro.Add(new InsertVariableMacro(name, iStart, text));
                    else
                    if (match == MacroTypes.Enter.ToString())
						aMacro.Add(new EnterMacro(name, iStart, text));
                    else
                    if (match == MacroTypes.Back.ToString())
						aMacro.Add(new BackMacro(name, iStart, text));
                    else
                    if (match == MacroTypes.InsertClipboard.ToString())
						aMacro.Add(new InsertClipboardMacro(name, iStart, text));

                    else
                    if (match == MacroTypes.Comment.ToString())
						aMacro.Add(new CommentMacro(name, iStart, rawText));
                    else
                    if (match == MacroTypes.Cursor.ToString())
						aMacro.Add(new CursorMacro(name, iStart, rawText));

                }

				iStart += anfang.Length;

			}

			// Entries whose Valid check fails are dropped, so callers only get usable macros.
			aMacro.RemoveAll(i => !i.Valid());
            return aMacro;
        }
        /// <summary>
        /// Works like BuildMacrosFromText, but also returns unknown and invalid placeholders
        /// through wrongMacros.
        /// </summary>
        public List<MacroBasic.MacroBasic> BuildAllMacrosFromText(IncludeRequest request, out List<MacroBasic.MacroBasic> wrongMacros)
        {
            // Runs the same scan as BuildMacrosFromText, but unknown names become WrongMacro
            // entries and invalid ones move to wrongMacros. Here only InsertBaustein and Wenn
            // receive rawText; Comment and Cursor get the converted text.
            wrongMacros = new List<MacroBasic.MacroBasic>();
            string text = request.Text;
            string rawText = request.Text;
	        if (request.FormatRTF)
	        {
		        text = request.Text.RtfToText();

	        }

	        string[] result = Regex.Split(text, "({#|})");

	        List<MacroBasic.MacroBasic> aMacro = new List<MacroBasic.MacroBasic>();
	        int iStart = 1;
	        var enumNames = Enum.GetNames(typeof(MacroTypes));
	        for (int i = 2; i < result.Length; i++)
	        {

		        string anfang = result[i - 2];
		        string name = result[i - 1];
		        string ende = result[i];

		        if (anfang == "{#" && ende == "}")
		        {

			        string match = enumNames.FirstOrDefault(it => name.ToLower().StartsWith(it.ToLower()));
			        if (match == MacroTypes.Datum.ToString())
				        aMacro.Add(new DatumMacro(name, iStart, text));
			        else
				        if (match == MacroTypes.Zeit.ToString())
					        aMacro.Add(new TimeMacro(name, iStart, text));
				        else
					        if (match == MacroTypes.Tab.ToString())
						        aMacro.Add(new TabMacro(name, iStart, text));
					        else
						        if (match == MacroTypes.InputBox.ToString())
							        aMacro.Add(new InputBoxMacro(name, iStart, text));
						        else
							        if (match == MacroTypes.Knoten.ToString())
								        aMacro.Add(new KnotenMacro(name, iStart, text));
							        else
								        if (match == MacroTypes.InsertBaustein.ToString())
									        aMacro.Add(new InsertBausteinMacro(name, iStart, rawText));
								        else
									        if (match == MacroTypes.InputForm.ToString())
										        aMacro.Add(new InputFormMacro(name, iStart, text));
									        else
										        if (match == MacroTypes.Wenn.ToString())
											        aMacro.Add(new WennMacro(name, iStart, rawText));
										        else
											        if (match == MacroTypes.InsertVariable.ToString())
												        aMacro.Add(new InsertVariableMacro(name, iStart, text));
											        else
												        if (match == MacroTypes.Enter.ToString())
													        aMacro.Add(new EnterMacro(name, iStart, text));
												        else
													        if (match == MacroTypes.Back.ToString())
														        aMacro.Add(new BackMacro(name, iStart, text));
													        else
														        if (match == MacroTypes.InsertClipboard.ToString())
															        aMacro.Add(new InsertClipboardMacro(name, iStart, text));

														        else
															        if (match == MacroTypes.Comment.ToString())
																        aMacro.Add(new CommentMacro(name, iStart, text));
															        else
																        if (match == MacroTypes.Cursor.ToString())
																	        aMacro.Add(new CursorMacro(name, iStart, text));

															        else wrongMacros.Add(new WrongMacro(name, iStart, text));

        }

		        iStart += anfang.Length;

	        }

            // Invalid macros are copied before removal, so each known placeholder ends up in
            // exactly one list; WrongMacro entries are not passed through Valid.
            foreach (var err in aMacro.Where(i => !i.Valid()))
	        {
		        wrongMacros.Add(err);
	        }

            aMacro.RemoveAll(i => !i.Valid());
            return aMacro;
        }



	}
}
