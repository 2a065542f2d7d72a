using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Textbausteine.Klassen
{
    /// <summary>
    /// Program-wide values: the marker of a password file, the settings and the address that
    /// error reports go to.
    /// </summary>
    public static class V
    {
        /// <summary>
        /// The first bytes of a password file; a plain XML file never starts with them.
        /// </summary>
        public static readonly byte[] PrefixPw = { 0x54, 0x42, 0x53, 0x50, 0x57, 0x01 };

        public static Einstellungen MEinstellungen { get; } = new Einstellungen(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Textbausteine", "Einstellungen.xml"));

        /// <summary>
        /// The setting LinkSendError in the program's config file.
        /// </summary>
        public static string LinkSendError => ConfigurationManager.AppSettings["LinkSendError"];
    }

    /// <summary>
    /// The settings under the keys of Einstellung, kept in an XML file; a key that was never set
    /// gives its default.
    /// </summary>
    public class Einstellungen
    {
        private static readonly Dictionary<string, object> Vorgaben = new Dictionary<string, object>
        {
            { Einstellung.ActiveForeground, true },
            { Einstellung.AnzahlZW, 100 },
            { Einstellung.HistorieVerwenden, true },
            { Einstellung.AnzahlHistorie, 10 },
            { Einstellung.HistorieEintraege, "" },
            { Einstellung.ClipVerwenden, true },
            { Einstellung.AnzahlClip, 10 },
            { Einstellung.AnzahlSicherungenBackup, 3 },
            { Einstellung.DateienGeoeffnet, "" },
            { Einstellung.GDrive, "" },
            { Einstellung.GDriveKW, "" }
        };

        private readonly string _datei;
        private readonly Dictionary<string, string> _werte;

        public Einstellungen(string datei)
        {
            _datei = datei;
            _werte = File.Exists(datei)
                ? XElement.Load(datei).Elements("Einstellung").ToDictionary(e => (string)e.Attribute("name"), e => e.Value)
                : new Dictionary<string, string>();
        }

        public T HoleEinstell<T>(string key)
        {
            object wert = _werte.TryGetValue(key, out var gespeichert) ? gespeichert
                : Vorgaben.TryGetValue(key, out var vorgabe) ? vorgabe : default(T);
            return (T)Convert.ChangeType(wert, typeof(T), CultureInfo.InvariantCulture);
        }

        public void SetzeEinstell(string key, object value)
        {
            _werte[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Path.GetDirectoryName(_datei));
            new XElement("Einstellungen", _werte.Select(w => new XElement("Einstellung", new XAttribute("name", w.Key), w.Value)))
                .Save(_datei);
        }
    }
}
