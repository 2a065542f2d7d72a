/*
 * A macro that contributes no text. Output returns an empty string, and Valid accepts every macro
 * text without reading parameters or arguments.
 */
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen.MacroV2
{
    public class CommentMacro : MacroBasic.MacroBasic
    {
        public static string Description = "Comment";
        public override MacroTypes MacroType { get; } = MacroTypes.Comment;
        public override MacroPriority MacroPriority { get; } = MacroPriority.Output;
        public CommentMacro(string macroText, int macroPosition) : base(macroText, macroPosition)
        {}

        public CommentMacro(string macroText, int macroPosition, string gesamtText) : base(macroText, macroPosition, gesamtText)
        {}
        

        public override string Output()
        {
            return "";
        }

        /// <summary>
        /// Unlike the sibling macros, no parameter count or text length is checked.
        /// </summary>
        public override bool Valid()
        {
            return true;
        }
    }
}
