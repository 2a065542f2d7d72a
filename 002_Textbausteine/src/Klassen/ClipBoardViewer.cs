/*
 * Keeps a static, newest-first list of copied texts, with its length capped by a setting. It turns
 * that list into ClipEntity objects that carry the full text plus a short description for menus.
 * AddEintrag is the only code here that writes to the list. HoleClipListe builds fresh ClipEntity
 * objects from it on every call. The class also declares user32 signatures for the Windows
 * clipboard viewer chain.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Textbausteine.Forms;

namespace Textbausteine.Klassen
{
    using System.Collections.Generic;

    public class ClipBoardViewer
    {
        #region DLL Import
        [DllImport("user32.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        #endregion
        #region statisches Clip-Eintraege-Zeugs
        /// <summary>
        /// Shared by all callers; index 0 always holds the most recently added text.
        /// </summary>
        static private List<string> _ClipEintraege = new List<string>();
        public static void AddEintrag(string data)
        {
            // A repeated text is moved to the front rather than stored twice, so each text appears
            // in the list at most once.
            if (_ClipEintraege.Any(c => c == data))
            {
                _ClipEintraege.Remove(data);
                _ClipEintraege.Insert(0, data);
            }
            else
                _ClipEintraege.Insert(0, data);
            // Removes at most one entry per call, which keeps the list at the limit when it was at
            // the limit before. Example: limit 3 and list a,b,c; adding d gives d,a,b,c, then
            // index 3 is removed, leaving d,a,b.
            var i = V.MEinstellungen.HoleEinstell<int>(Einstellung.AnzahlClip);
            if (_ClipEintraege.Count > i)
                _ClipEintraege.RemoveAt(i);
        }

        public static List<ClipEntity> HoleClipListe()
        {
            List<ClipEntity> clipListe = new List<ClipEntity>();
            _ClipEintraege.ForEach((i) => clipListe.Add(new ClipEntity(i)));

            return clipListe;
        }
        #endregion


    }

    public class ClipEntity
    {
        public ClipEntity(string text)
        {
            DataText = text;

            // Splits on Environment.NewLine only, drops empty lines, and keeps the first two
            // remaining lines, each cut to 100 characters.
            List<string> lsText = text.Split(new string[] { Environment.NewLine },StringSplitOptions.None).ToList();
            lsText.RemoveAll(c => c == string.Empty);
            List<string> lsTextStart = lsText.Take(2).ToList();

            var gekuerzt = lsTextStart.Select((i) => i.Length > 100 ? i.Substring(0, 100) : i);
            var descript = "";
            foreach (var iString in gekuerzt)
            {
                var lastIndOf = iString.LastIndexOf(" ");
                if (iString.Length > 100 && lastIndOf > 0 && iString.Length > lastIndOf)
                {
                    descript = descript + iString.Substring(0, lastIndOf) + Environment.NewLine;
                    continue;
                }
                descript = descript + iString + Environment.NewLine;
            }
            // Drops the trailing line break. Math.Max stops an empty or blank-lines-only text from
            // producing a negative length. Example on Windows: "Hallo\r\n\r\nWelt\r\nRest" becomes
            // "Hallo\r\nWelt".
            Description = descript.Substring(0, Math.Max(descript.Length - Environment.NewLine.Length, 0));
        }

        public string DataText { get; set; }
        public string Description { get; set; }
    }
}
