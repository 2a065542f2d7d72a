/*
 * Keeps a static, newest-first list of GUID strings, capped at Eintraege entries (10 unless
 * changed). The list is loaded from and saved to a single setting as a semicolon-separated string.
 */
using System.Collections.Generic;
using System.Linq;

namespace Textbausteine.Klassen
{
    using System;
    using System.Windows.Forms;
    using Textbausteine.KlassenUI;

    public class Historie
    {
        private static int _eintraege = 10;
        public static int Eintraege
        {
            get
            {
                return _eintraege;
            }
            set
            {
                _eintraege = value;
            }
        }
        static private List<string> _histEintraege = new List<string>();
        public static void LadeAusSettings()
        {
            var sEintraege = V.MEinstellungen.HoleEinstell<string>(Einstellung.HistorieEintraege);
            string[] sGuids = sEintraege.Split(';');
            _histEintraege = new List<string>(sGuids);
            // Splitting an empty string yields one empty element, so the list is cleared
            // explicitly.
            if (sEintraege == "")
                _histEintraege.Clear();
        }
        public static void SpeicherInSettings()
        {
            // Appends ';' after each GUID and then trims the separator off the ends, e.g. a,b
            // gives "a;b".
            var all = _histEintraege.Aggregate("", (current, s1) => current + s1 + ";");
            all = all.Trim(';');
            V.MEinstellungen.SetzeEinstell(Einstellung.HistorieEintraege, all);
        }

        public static void AddEintrag(string sGuid)
        {
            // Remove does nothing for a new GUID, so each GUID appears only once, at the front.
            _histEintraege.Remove(sGuid);
            _histEintraege.Insert(0, sGuid);
            if (_histEintraege.Count > Eintraege)
                _histEintraege.RemoveAt(Eintraege);
        }

        public static List<string> HoleHistorieListe()
        {
            // Returns the live list, so changes made by callers change the history.
            return _histEintraege;
        }

    }
}
