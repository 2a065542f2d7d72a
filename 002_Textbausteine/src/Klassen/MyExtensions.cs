/*
 * Extension helpers for tree nodes, brace escaping, date and flag checks, RTF detection and
 * conversion, and a depth-first walk over Baustein trees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Textbausteine.Forms;
using Textbausteine.Klassen.MacroBasic;
using Textbausteine.Model;
using Textbausteine.Model.Treeview;
using Textbausteine.Model.XML;

namespace Textbausteine.Klassen
{
    public static class MyExtensions
    {
        public static KnotenZusatzInfo TbsZusatzInfo(this TreeNode treenode)
        {
            return FrmMain.CurrentHtTbsZusatzInfoAktuellTab[treenode.Tag] as KnotenZusatzInfo;
        }

        public static string ToSendString(this string text)
        {
            // Each brace is wrapped in braces, so "a{b}" becomes "a{{}b{}}", the form SendKeys
            // uses for literal braces.
            return string.Concat(text.Select(c => c == '{' ? "{{}" : c == '}' ? "{}}" : c.ToString()));
        }

        public static bool IsDate(this string text)
        {
            return DateTime.TryParse(text, out DateTime result);
        }

        public static string GetValueFromKey(this List<Argument> arguments, string key)
        {
            return arguments.FirstOrDefault(c => c.Name == key)?.Value ?? "";
        }

        public static bool IsValueFromKeyTrue(this List<Argument> arguments, string key)
        {
            var v = arguments.FirstOrDefault(c => c.Name == key)?.Value?.ToLower() ?? "";
            // Matching ignores case; a missing key or null value yields "" and therefore false.
            return v == "ja" || v == "wahr" || v == "true" || v == "yes";
        }

        public static bool IsRtfFormat(this string text)
        {
            // Leading whitespace is ignored, and the comparison is ordinal.
            return text.TrimStart().StartsWith("{\\rtf1", StringComparison.Ordinal);
        }

        public static string RtfSnipselToText(this string rtfSnipsel)
        {
            // A bare fragment gets a minimal RTF header and font table so the control can parse
            // it.
            using (var rtfhelper = new RichTextBox
                {Rtf = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 Microsoft Sans Serif; } }\viewkind4\uc1\pard\f0\fs17 " + rtfSnipsel + "}"})
                return rtfhelper.Text;
        }
        public static string RtfToText(this string rtf)
        {
            if (rtf.IsRtfFormat() == false) return rtf;
            using (var rtfhelper = new RichTextBox {Rtf = rtf})
                return rtfhelper.Text;
        }


        public static IEnumerable<Baustein> Descendants(this Baustein root)
        {
            // A stack gives a depth-first pre-order walk that starts with root. Children are
            // pushed in list order, so the last child is visited first, and results are produced
            // lazily.
            var nodes = new Stack<Baustein>(new[] { root });
            while (nodes.Any())
            {
                Baustein node = nodes.Pop();
                yield return node;
                foreach (var child in node.Bausteine) nodes.Push(child);
            }
        }


    }
}
